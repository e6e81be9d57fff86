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
		_attributes = GetComponent<NetAttributesController>();
		_attributes.isNetworkPlayer = true;
		_attributes.userName = info.networkView.initialData.ReadString();
		_attributes.SetLayers(info.networkView.initialData.ReadString() + "Side");
		_attributes.skinIndex = info.networkView.initialData.ReadInt32();
		skill = new GameObject[6];
		items = new GameObject[3];
		if (NetInputController.instance != null)
			NetInputController.instance.SetProxy(_attributes);
	}
    
    //Create FSMEvent SetPlayerRef
	[RPC]
	private void FSMEvent(byte eventName)
	{
		Fsm.SendEvent(Fsm.FsmEvents[eventName].Name);
	}
    
    [RPC]
    private void ProxyUseSkill(int index)
    {
		skill[index].GetComponent<NetSkill>().ActivateSkill(index);
	}
    
    [RPC]
    private void ProxyUseItem(int index)
    {	
		items[index].GetComponent<NetSkill>().UseItem(index);
	}
    
    /// <summary>
    /// Same byte-plus-int signature as NetFSMWrapper.SetNetIntRPC.
    /// </summary>
    [RPC]
    public void SetNetIntRPC(byte name, int intValue)
    {
		Fsm.FsmVariables.IntVariables[name].Value = intValue;
	}
    
    [RPC]
    public void FailSkill()
    {
		foreach (GameObject go in skill)
			if (go != null)
				go.GetComponent<NetSkill>().FailSKill();
	}
    
    [RPC]
    public void FailItem()
    {
		foreach (GameObject go in items)
			if (go != null)
				go.GetComponent<NetSkill>().FailSKill();
	}
    
    public void SetSkillSlot(int i, GameObject go)
    {
		skill[i] = go;
	}
    
    public void SetItemSlot(int i, GameObject go)
    {
		items[i] = go;
	}
}
