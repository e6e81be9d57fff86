/*
 * What a path request's owner provides: its foot position and plan results.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
	public interface IPathAgent
	{
		Vector3 GetPathAgentFootPos();
		void OnPathPlanSucceeded(IPathRequestQuery request);
		void OnPathPlanFailed();
	}
}
