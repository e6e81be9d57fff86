using UnityEngine;

/// <summary>
/// The NavigationAgentComponent is added automatically wherever this script is placed.
/// </summary>
[RequireComponent(typeof(NavigationAgentComponent))]
public class NetInteraction_Chase : uLink.MonoBehaviour
{
    public GameObject m_chaseObject;
	
	/// <summary>
	/// The path to m_chaseObject is planned again every 0.25 seconds to follow a moving target.
	/// </summary>
	public float m_replanInterval = 0.25f;
	
	NavigationAgentComponent m_navigationAgent;
	
	bool m_bNavRequestCompleted;
	
	PlayMakerFSM m_playMakerFSM;
	
	NetFSMWrapper m_netFSM;
	
    void StartMe() {
	}
    
	void Update() {
	}

    public void SetChaseTarget(GameObject go) {
	}
    
	public void ClearChaseTarget() {
	}
	
	void OnNavigationRequestSucceeded() {
	}
    
	void OnNavigationRequestFailed() {
	}
}
