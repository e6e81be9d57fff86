using UnityEngine;

public class DatabaseGUI : MonoBehaviour
{
	private string internalAccountID = "";
	private string accountID = "";
	private int eloRating = 0;
	private int selectedAccountType = 0;
	
	private bool enableRefreshListButton = false;
	
	/// <summary>
	/// The index is selectedAccountType, so the default of 0 picks "Guest" and valid values are 0
	/// to 3.
	/// </summary>
	private string[] accountTypeStrings = new string[] { "Guest", "iPhone", "GameCenter", "OpenFeint" };
	private string displayHudMessage;
	private string[] internalAccountIDs = null;
	
	//---------------------------------------Connection--------------------------------
	private void Start()
	{
    }
	
	//------------------------------------------Database--------------------------------------
	public void OnGUI_Database()
	{
    }
	
//-----------------------------------RPCs-------------------------
	
	[RPC]
	private void WroteAccount()
	{
	}
	
	/// <summary>
	/// The internalAccountIDs parameter hides the field of the same name, so the field can only be
	/// reached through this. The second parameter is part of the RPC's parameter list, so senders
	/// pass it too.
	/// </summary>
	[RPC]
	private void AccountList(string[] internalAccountIDs, int workAroundForKnowBugDummyInt)
	{
	}
	
	/// <summary>
	/// Every parameter here hides a field of the same name, so the fields can only be reached
	/// through this.
	/// </summary>
	[RPC]
	private void AccountData(string internalAccountID, string accountID, int selectedAccountType, int eloRating)
	{
	}
	
	[RPC]
	private void AccountDeleted(string internalAccountID)
	{
	}
	
	// Local functions to keep the GUI code above clean
	
	private void RefreshAccountList()
	{
	}
	
	private void generateNewGUID()
	{
	}
}
