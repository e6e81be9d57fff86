using UnityEngine;

public class PlayerProxy : MonoBehaviour
{
	public PlayMakerFSM Fsm;

	private NetAttributesController _attributes = null;
    /// <summary>
    /// Both arrays start null, so indexing them before they are allocated throws.
    /// </summary>
    private GameObject[] skill = null;
	private GameObject[] items = null;
    
    void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
	}
    
    //Create FSMEvent SetPlayerRef
	[RPC]
	private void FSMEvent(byte eventName)
	{
	}
    
    [RPC]
    private void ProxyUseSkill(int index)
    {
	}
    
    [RPC]
    private void ProxyUseItem(int index)
    {	
	}
    
    /// <summary>
    /// Same byte-plus-int signature as NetFSMWrapper.SetNetIntRPC.
    /// </summary>
    [RPC]
    public void SetNetIntRPC(byte name, int intValue)
    {
	}
    
    [RPC]
    public void FailSkill()
    {
	}
    
    [RPC]
    public void FailItem()
    {
	}
    
    public void SetSkillSlot(int i, GameObject go)
    {
	}
    
    public void SetItemSlot(int i, GameObject go)
    {
	}
}
