/*
 * Draws an immediate-mode account editor that talks to the lobby through uLobby RPCs. Buttons send
 * list, read, write and delete requests, and the lobby's reply RPCs fill the fields back in. The
 * host calls OnGUI_Database on each GUI pass, and Start registers the component with Lobby so the
 * replies reach it. The refresh button is disabled from the moment a list request is sent until
 * AccountList arrives.
 */
using UnityEngine;
using uLobby;

public class DatabaseGUI : MonoBehaviour
{
	private string internalAccountID = "";
	private string accountID = "";
	private int eloRating = 0;
	private int selectedAccountType = 0;
	
	private bool enableRefreshListButton = false;
	
	/// <summary>
	/// Button order sets the int sent as the account type: Guest is 0, iPhone 1, GameCenter 2,
	/// OpenFeint 3.
	/// </summary>
	private string[] accountTypeStrings = new string[] { "Guest", "iPhone", "GameCenter", "OpenFeint" };
	private string displayHudMessage;
	private string[] internalAccountIDs = null;
	
	//---------------------------------------Connection--------------------------------
	private void Start()
	{
		enableRefreshListButton = true;
		Lobby.AddListener(this);
    }
	
	//------------------------------------------Database--------------------------------------
	public void OnGUI_Database()
	{
		GUILayout.Label(displayHudMessage);
		GUI.enabled = enableRefreshListButton;
		if (GUILayout.Button("Refresh list"))
			RefreshAccountList();
		GUI.enabled = true;
		// Each listed ID becomes a button that asks the lobby for that account; the AccountData
		// reply then replaces every editable field.
		if (internalAccountIDs != null)
			foreach (string id in internalAccountIDs)
				if (GUILayout.Button(id))
					Lobby.RPC("GetAccountData", Lobby.lobby, id);
		internalAccountID = GUILayout.TextField(internalAccountID);
		if (GUILayout.Button("New GUID"))
			generateNewGUID();
		accountID = GUILayout.TextField(accountID);
		for (int i = 0; i < accountTypeStrings.Length; i++)
			if (GUILayout.Button(accountTypeStrings[i]))
				selectedAccountType = i;
		// If the text is not a number, TryParse stores 0, so typing letters resets the rating to
		// 0.
		int.TryParse(GUILayout.TextField(eloRating.ToString()), out eloRating);
		if (GUILayout.Button("Write account"))
			Lobby.RPC("WriteAccount", Lobby.lobby, internalAccountID, accountID, selectedAccountType, eloRating);
		if (GUILayout.Button("Delete account"))
			Lobby.RPC("DeleteAccount", Lobby.lobby, internalAccountID);
    }
	
//-----------------------------------RPCs-------------------------
	
	[RPC]
	private void WroteAccount()
	{
		// Uses the ID currently in the text field, not a value returned by the lobby.
		displayHudMessage = "Wrote account " + internalAccountID;
		RefreshAccountList();
	}
	
	[RPC]
	private void AccountList(string[] internalAccountIDs, int workAroundForKnowBugDummyInt)
	{
		this.internalAccountIDs = internalAccountIDs;
		enableRefreshListButton = true;
	}
	
	[RPC]
	private void AccountData(string internalAccountID, string accountID, int selectedAccountType, int eloRating)
	{
		this.internalAccountID = internalAccountID;
		this.accountID = accountID;
		this.selectedAccountType = selectedAccountType;
		this.eloRating = eloRating;
	}
	
	[RPC]
	private void AccountDeleted(string internalAccountID)
	{
		displayHudMessage = "Deleted account " + internalAccountID;
		RefreshAccountList();
	}
	
	// Local functions to keep the GUI code above clean
	
	private void RefreshAccountList()
	{
		enableRefreshListButton = false;
		Lobby.RPC("GetAccountList", Lobby.lobby);
	}
	
	private void generateNewGUID()
	{
		internalAccountID = System.Guid.NewGuid().ToString();
	}
}
