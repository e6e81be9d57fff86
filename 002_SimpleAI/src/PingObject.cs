/*
 * Shows one player's ping in the world and on the minimap. It starts at scale 1, follows a hero
 * when given one, and shrinks by 0.25 per second until its scale reaches 0.25, then hides.
 */
using UnityEngine;

public class PingObject : MonoBehaviour {
	
	public Transform target_3D;
	public Transform target_mini_map;
	
	Renderer target_3D_renderer;
	Renderer target_mini_map_renderer;
	
	Transform m_transform;
	
	bool showing;
	
	Transform hero;
	
	float minSizeMultiplier;
	
	float scaleAnimationSpeed;
	
	void Start () {
		m_transform = transform;
		target_3D_renderer = target_3D.GetComponent<Renderer>();
		target_mini_map_renderer = target_mini_map.GetComponent<Renderer>();
		minSizeMultiplier = 0.25f;
		scaleAnimationSpeed = 0.25f;
		HidePing();
	}
	
	public void ShowPing(Vector3 pos)
    {
		hero = null;
		m_transform.position = pos;
		m_transform.localScale = Vector3.one;
		target_3D_renderer.enabled = true;
		target_mini_map_renderer.enabled = true;
		showing = true;
	}
	public void ShowPingStructure(Vector3 pos)
    {
		ShowPing(pos);
	}

    public void ShowPingHero(Transform hero)
    {
		ShowPing(hero.position);
		this.hero = hero;
    }
	
	void Update () {
		if(!showing) return;
		if(hero) m_transform.position = hero.position;
		// Shrinking from 1 to 0.25 at 0.25 per second takes three seconds.
		m_transform.localScale -= Vector3.one * scaleAnimationSpeed * Time.deltaTime;
		if(m_transform.localScale.x <= minSizeMultiplier) HidePing();
	}
	
	void HidePing()
	{
		showing = false;
		target_3D_renderer.enabled = false;
		target_mini_map_renderer.enabled = false;
	}
}
