using UnityEngine;

/// <summary>
/// An item's buy button: the buy face when the purse can pay, the disabled face otherwise.
/// </summary>
public class InGameItemStoreButton : MonoBehaviour
{
	public Transform buttonBuy;
	public Transform buttonDisabled;

	public void SetState(bool canBuy)
	{
		buttonBuy.gameObject.SetActive(canBuy);
		buttonDisabled.gameObject.SetActive(!canBuy);
	}
}
