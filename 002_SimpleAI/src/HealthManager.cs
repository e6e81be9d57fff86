/*
 * Keeps a unit's maximum, current and buff health and mirrors them on a health bar spawned from a
 * prefab at Awake. The bar's renderers can be hidden or shown.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour
{
	public UIProgressBar healthBar;
	
	public float MaxHealth;
	public float CurrentHealth;
	public float BuffHealth;
	
	public GameObject healthBarPrefab;
	
	public Renderer[] barRenderer;
	
	void Awake(){
		if(healthBarPrefab){
			GameObject bar = (GameObject)Instantiate(healthBarPrefab);
			bar.GetComponent<NetHealthBar>().MyParent = transform;
			healthBar = bar.GetComponent<UIProgressBar>();
			barRenderer = bar.GetComponentsInChildren<Renderer>();
		}
	}
	
	public void StartHealth(float hpMax)
	{
		SetHp(hpMax, hpMax);
	}
	
	public void SetHp(float hpMax, float hpCurrent)
	{
		MaxHealth = hpMax;
		CurrentHealth = hpCurrent;
		// The fill is current over max plus buff; for example, 50 of 80 with a buff of 20 shows
		// 0.5. healthBar must already be set, by the prefab or the inspector.
		healthBar.Value = CurrentHealth / (MaxHealth + BuffHealth);
	}
	
	public void HideHealthBar()
	{
		foreach(Renderer r in barRenderer) r.enabled = false;
	}
	
	public void ShowHealthBar()
	{
		foreach(Renderer r in barRenderer) r.enabled = true;
	}
}
