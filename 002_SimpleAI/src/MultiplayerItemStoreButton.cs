using UnityEngine;

public class MultiplayerItemStoreButton : MonoBehaviour {
	public ItemTemplateInGame_MP template;
	public Transform buttonBlue;
	public Transform buttonOrange;
	public Transform buttonGreen;
	
    public void UpdateButton()
    {
		// Blue: the hero can pay the orbs; orange: too few orbs.
		bool canPay = NetInputController.instance.hero.GetComponent<NetAttributesController>().currOrbs >= template.iPrice;
		buttonBlue.gameObject.SetActive(canPay);
		buttonOrange.gameObject.SetActive(!canPay);
    }
	
	public void ButtonPress()
	{
		template.BuyProduct();
	}
}
