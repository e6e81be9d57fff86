/*
 * Makes a unit follow a moving object through the navigation agent. SetChaseTarget issues a path
 * request. Once that request succeeds or fails, Update waits m_replanInterval seconds and requests
 * again, so the path keeps up with the target until ClearChaseTarget.
 */
using UnityEngine;

[RequireComponent(typeof(NavigationAgentComponent))]
public class NetInteraction_Chase : uLink.MonoBehaviour
{
    public GameObject m_chaseObject;
	
	public float m_replanInterval = 0.25f;
	
	NavigationAgentComponent m_navigationAgent;
	
	bool m_bNavRequestCompleted;
	
	float m_replanTimer;
	
	PlayMakerFSM m_playMakerFSM;
	
	NetFSMWrapper m_netFSM;
	
    void StartMe() {
		m_navigationAgent = GetComponent<NavigationAgentComponent>();
	}
    
	void Update() {
		// Replanning waits until the previous request has finished, so Update does not stack up
		// requests.
		if (m_chaseObject && m_bNavRequestCompleted && (m_replanTimer += Time.deltaTime) >= m_replanInterval) {
			SetChaseTarget(m_chaseObject);
		}
	}

    public void SetChaseTarget(GameObject go) {
		StartMe();
		m_chaseObject = go;
		m_bNavRequestCompleted = false;
		m_replanTimer = 0;
		m_navigationAgent.MoveToGameObject(go, m_replanInterval);
	}
    
	public void ClearChaseTarget() {
		m_chaseObject = null;
		if (m_navigationAgent) {
			m_navigationAgent.CancelActiveRequest();
		}
	}
	
	void OnNavigationRequestSucceeded() {
		m_bNavRequestCompleted = true;
	}
    
	void OnNavigationRequestFailed() {
		m_bNavRequestCompleted = true;
	}
}
