/*
 * Each move request starts the pooled planner on the terrain and wraps it in a PathRequest, which
 * Update advances every frame. When a game object is followed, its position is first copied into
 * the plan parameters the request shares. CancelActiveRequest returns the planner, clears the goal
 * object and stops steering. It runs before each new request and after success or failure.
 */
using UnityEngine;
using SimpleAI;
using SimpleAI.Navigation;
using SimpleAI.Steering;

/// <summary>
/// Plans paths on m_pathTerrain and has the SteeringAgentComponent follow them. Sends
/// OnPathRequestSucceeded for each path planned, then OnNavigationRequestSucceeded on arrival or
/// OnNavigationRequestFailed when no path is found.
/// </summary>
[RequireComponent(typeof(SteeringAgentComponent))]
public class NavigationAgentComponent : MonoBehaviour, IPathAgent
{
	/// <summary>
	/// When this is left unset, Awake takes the grid of the first SolidityGridComponent it finds.
	/// </summary>
	public IPathTerrain m_pathTerrain;

	Pool<PathPlanner> m_pathPlannerPool;
	PathRequest m_pathRequest;
	PathPlanParams m_pathPlanParams;
	PolylinePathway m_pathway;
	GameObject m_goalObject;
	SteeringAgentComponent m_steeringAgent;

	void Awake()
	{
		m_steeringAgent = GetComponent<SteeringAgentComponent>();
		// The single planner is returned to this pool whenever a request is cancelled.
		m_pathPlannerPool = new Pool<PathPlanner>(1);
		m_pathway = new PolylinePathway();
		if (m_pathTerrain == null)
		{
			m_pathTerrain = FindObjectOfType<SolidityGridComponent>().m_grid;
		}
	}

	/// <summary>
	/// The path is planned again every replanInterval seconds until the agent arrives.
	/// </summary>
	public void MoveToPosition(Vector3 goalPos, float replanInterval)
	{
		// Cancelling first sends the old planner back to the pool and stops steering before the
		// new request starts.
		CancelActiveRequest();
		m_pathPlanParams = new PathPlanParams();
		m_pathPlanParams.GoalPos = goalPos;
		m_pathPlanParams.ReplanInterval = replanInterval;
		Pool<PathPlanner>.Node pathPlanner = m_pathPlannerPool.Get();
		pathPlanner.Item.Start(m_pathTerrain);
		m_pathRequest = new PathRequest();
		m_pathRequest.Set(m_pathPlanParams, pathPlanner, this);
	}

	public void MoveToGameObject(GameObject goalObject, float replanInterval)
	{
		MoveToPosition(goalObject.transform.position, replanInterval);
		// This is set after MoveToPosition, because the cancel inside it clears m_goalObject.
		m_goalObject = goalObject;
	}

	public void CancelActiveRequest()
	{
		if (m_pathRequest != null)
		{
			m_pathPlannerPool.Return(m_pathRequest.GetPathPlanner());
			m_pathRequest = null;
		}
		m_goalObject = null;
		m_steeringAgent.StopSteering();
	}

	void Update()
	{
		if (m_pathRequest == null)
		{
			return;
		}
		// Unity's bool check also skips a destroyed goal object, so the last goal position is
		// kept.
		if (m_goalObject)
		{
			m_pathPlanParams.GoalPos = m_goalObject.transform.position;
		}
		m_pathRequest.Update(Time.deltaTime);
	}

	public Vector3 GetPathAgentFootPos()
	{
		return transform.position;
	}

	public void OnPathPlanSucceeded(IPathRequestQuery request)
	{
		Vector3[] points = request.GetSolutionPath();
		// One pathway object is refilled from the solution points on each successful plan or
		// replan.
		m_pathway.ReInitialize(points.Length, points);
		m_steeringAgent.SteerAlongPath(m_pathway);
		SendMessage("OnPathRequestSucceeded", SendMessageOptions.DontRequireReceiver);
	}

	public void OnPathPlanFailed()
	{
		CancelActiveRequest();
		SendMessage("OnNavigationRequestFailed", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Arrival ends the request and frees the planner before listeners hear of the success.
	/// </summary>
	void OnSteeringRequestSucceeded()
	{
		CancelActiveRequest();
		SendMessage("OnNavigationRequestSucceeded", SendMessageOptions.DontRequireReceiver);
	}
}
