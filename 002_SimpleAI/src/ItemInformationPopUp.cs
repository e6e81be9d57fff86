using UnityEngine;

/// <summary>
/// Shows an item's name and description.
/// </summary>
public class ItemInformationPopUp : MonoBehaviour
{
	public GUIText itemName;
	public GUIText itemDescription;

	public void Show(NetSkill item)
	{
		itemName.text = item.sName;
		itemDescription.text = item.sDescription;
		gameObject.SetActive(true);
	}
}
