// Stand-ins for the outside services the game talks to: analytics, the device/store plugin and the
// Facebook and Twitter sharing plugins. None of them is rebuilt; each answers as unavailable or unpaid.
using UnityEngine;

public class Analytics : MonoBehaviour
{
}

public class Etcetera : MonoBehaviour
{
	// Store: a paid purchase would send onPurchased to the receiver; nothing is ever paid here.
	public void Purchase(string productID, GameObject receiver, string onPurchased)
	{
		Debug.Log(productID + " not purchased");
	}

	// Store: a product's live price and currency symbol; nothing is on sale here, so none is known.
	public bool Price(string productID, out float price, out string currencySymbol)
	{
		price = 0;
		currencySymbol = null;
		return false;
	}

	public void RestorePurchases()
	{
		Debug.Log("Nothing restored");
	}

	public void ShowLeaderboards()
	{
		Debug.Log("Not signed in");
	}

	public void ShowAchievements()
	{
		Debug.Log("Not signed in");
	}

	public void HideBanner()
	{
		Debug.Log("No ad banner");
	}

	public void ShowMailComposer(string body)
	{
		Debug.Log("E-mail unavailable");
	}
}

public class FacebookPlugin : MonoBehaviour
{
	public void Post(string message)
	{
		Debug.Log("Facebook unavailable");
	}
}

public class TwitterPlugin : MonoBehaviour
{
	public void Post(string message)
	{
		Debug.Log("Twitter unavailable");
	}
}
