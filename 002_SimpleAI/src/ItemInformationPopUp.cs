/*
 * Fills the name and description texts from a skill, then shows the pop-up.
 */
using UnityEngine;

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
