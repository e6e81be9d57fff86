using UnityEngine;

namespace SimpleAI.Navigation
{
	/// <summary>
	/// Shared by the agent and its request: a goal moved by the agent is planned to at the next replan.
	/// </summary>
	public class PathPlanParams
	{
		public Vector3 StartPos;
		public Vector3 GoalPos;
		public float ReplanInterval;
	}
}
