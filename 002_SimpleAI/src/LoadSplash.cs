using UnityEngine;

public class LoadSplash : MonoBehaviour
{
	public Renderer logoRenderer;
	
	void Start()
	{
	}
	
	private void SetLegendaryLogo()
	{
	}
	
	private void StartLoadSplash()
	{
	}
}
