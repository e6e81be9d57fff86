using UnityEngine;
using SimpleAI.Steering;

/// <summary>
/// Moves its character along a pathway at m_speed; sends OnSteeringRequestSucceeded at the end.
/// </summary>
public class SteeringAgentComponent : MonoBehaviour
{
	public float m_speed = 5.0f;

	PolylinePathway m_pathway;
	float m_pathDistance;

	public void SteerAlongPath(PolylinePathway pathway)
	{
		m_pathway = pathway;
		m_pathDistance = 0;
	}

	public void StopSteering()
	{
		m_pathway = null;
	}

	void Update()
	{
		if (m_pathway == null)
		{
			return;
		}
		m_pathDistance += m_speed * Time.deltaTime;
		transform.position = m_pathway.MapPathDistanceToPoint(m_pathDistance);
		if (m_pathDistance >= m_pathway.TotalPathLength)
		{
			m_pathway = null;
			SendMessage("OnSteeringRequestSucceeded", SendMessageOptions.DontRequireReceiver);
		}
	}
}
