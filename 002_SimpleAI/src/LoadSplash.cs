/*
 * Enables the logo, then after two seconds loads the scene named by LoadingManager.SPLASH.
 */
using UnityEngine;

public class LoadSplash : MonoBehaviour
{
	public Renderer logoRenderer;
	
	void Start()
	{
		SetLegendaryLogo();
		Invoke("StartLoadSplash", 2);
	}
	
	private void SetLegendaryLogo()
	{
		logoRenderer.enabled = true;
	}
	
	private void StartLoadSplash()
	{
		Application.LoadLevel(LoadingManager.SPLASH);
	}
}
