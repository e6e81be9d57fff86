/*
 * Owns a unit's health bar. Awake creates it from the prefab and gives it this transform as its
 * parent. SetHp and SetDamage compute the fill from current health over maximum plus buff, and
 * Update copies that fill to the bar. On the server, changes are also sent to the others in
 * thousandths.
 */
using UnityEngine;

public class NetHealthManager : uLink.MonoBehaviour
{
	public UIProgressBar healthBar;
	
	//Max Health
	public float MaxHealth;
	//Current Health
	public float CurrentHealth;
	//buff Health
	public float BuffHealth;
	
	float barValue;
	public float tmpBarValue;
	public Transform mapX;
	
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
	
	public void UpdateLevel(int level)
	{
		GUIText label = healthBar.GetComponentInChildren<GUIText>();
		if(label) label.text = level.ToString();
	}
	
	//set the currentHealth
	public void SetDamage(float damage)
	{
		CurrentHealth -= damage;
		UpdateHealthBar();
	}
	
	public void SetHp(float hpMax, float hpCurrent)
	{
		MaxHealth = hpMax;
		CurrentHealth = hpCurrent;
		UpdateHealthBar();
	}
	
	void UpdateHealthBar()
	{
		barValue = CurrentHealth / (MaxHealth + BuffHealth);
		// Only changes visible in thousandths are sent, so 0.5004 and 0.5009 both map to 500 and
		// send nothing.
		if(uLink.Network.isServer && (short)(barValue * 1000) != (short)(tmpBarValue * 1000)){
			tmpBarValue = barValue;
			networkView.RPC("SyncHP", uLink.RPCMode.Others, (short)(barValue * 1000));
		}
	}
	
	public void HideHealthBar()
	{
		foreach(Renderer r in barRenderer) r.enabled = false;
	}
	
	public void ShowHealthBar()
	{
		foreach(Renderer r in barRenderer) r.enabled = true;
	}
	
	[RPC]
	public void SyncHP(short byteBar)
	{
		// Clients rebuild the fraction, so 734 shows as 0.734.
		barValue = byteBar / 1000f;
	}
	
	void Update()
	{
		if(healthBar) healthBar.Value = barValue;
	}
}
