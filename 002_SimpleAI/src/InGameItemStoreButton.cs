/*
 * Shows either the buy button or the disabled one, never both at once.
 */
using UnityEngine;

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
