using UnityEngine;

public class MultiplayerItemStoreButton : MonoBehaviour {
	public ItemTemplateInGame_MP template;
	public Transform buttonBlue;
	public Transform buttonOrange;
	public Transform buttonGreen;
	
    public void UpdateButton()
    {
    }
	
	public void ButtonPress()
	{
	}
}
