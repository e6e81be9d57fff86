/*
 * Gives access to the waypoints of a successfully planned path.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
	public interface IPathRequestQuery
	{
		Vector3[] GetSolutionPath();
	}
}
