using UnityEngine;

public class PingObject : MonoBehaviour {
	
	public Transform target_3D;
	public Transform target_mini_map;
	
	Renderer target_3D_renderer;
	Renderer target_mini_map_renderer;
	
	Transform m_transform;
	
	bool showing;
	
	float minSizeMultiplier;
	
	float scaleAnimationSpeed;
	
	void Start () {
	}
	
	public void ShowPing(Vector3 pos)
    {
	}
	public void ShowPingStructure(Vector3 pos)
    {
	}

    public void ShowPingHero(Transform hero)
    {
    }
	
	void Update () {
	}
	
	void HidePing()
	{
	}
}
