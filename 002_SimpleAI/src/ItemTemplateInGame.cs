using UnityEngine;
public class ItemTemplateInGame : MonoBehaviour {
	GameObject instantiatedItem;
	public string sName;
	public int iPrice;
	public bool isGold;
	
	public InGameItemStoreButton button;
	
	Skill itemScript;
	
	public Transform quantityBackground;
	public Transform levelBackground;
	
	int quantity;

	public void SetTemplate (GameObject item) {
	}
	
	public void BuyProduct()
	{
	}
	
	public void UpdatePassivePrice()
	{
	}
	
	public void UpdateButton()
	{
	}
	
	public void ShowInfo()
	{
	}
}
