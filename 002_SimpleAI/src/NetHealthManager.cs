using UnityEngine;

/// <summary>
/// Holds max, current and buff health and drives the UIProgressBar.
/// </summary>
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
	}
	
	public void StartHealth(float hpMax)
	{
	}
	
	public void UpdateLevel(int level)
	{
	}
	
	//set the currentHealth
	public void SetDamage(float damage)
	{
	}
	
	public void SetHp(float hpMax, float hpCurrent)
	{
	}
	
	void UpdateHealthBar()
	{
	}
	
	public void HideHealthBar()
	{
	}
	
	public void ShowHealthBar()
	{
	}
	
	/// <summary>
	/// The bar value is sent as a short to keep network traffic small.
	/// </summary>
	[RPC]
	public void SyncHP(short byteBar)
	{
	}
	
	void Update()
	{
	}
}
