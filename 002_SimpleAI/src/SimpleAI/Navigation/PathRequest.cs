/*
 * Pairs an agent with a pooled planner and replans its path on a timer. Set stores the parameters
 * and zeroes the timer, so the first Update plans at once. After that, Update plans every
 * ReplanInterval seconds from the agent's current foot position to the fixed goal. It reports
 * success or failure to the agent, which can then read the path through GetSolutionPath.
 */
using UnityEngine;

using SimpleAI.Steering;
using SimpleAI.Navigation;

namespace SimpleAI.Navigation
{
	public class PathRequest : System.IComparable<PathRequest>, IPathRequestQuery
	{
		public PathRequest()
		{
		}

		public void Set(PathPlanParams planParams, Pool<PathPlanner>.Node pathPlanner, IPathAgent agent)
		{
			m_pathPlanParams = planParams;
			m_pathPlanner = pathPlanner;
			m_agent = agent;
			m_replanTimeRemaining = 0;
		}

		public Pool<PathPlanner>.Node GetPathPlanner()
		{
			return m_pathPlanner;
		}

		public void Update(float deltaTimeInSeconds)
		{
			m_replanTimeRemaining -= deltaTimeInSeconds;
			if (m_replanTimeRemaining > 0)
			{
				return;
			}
			// The timer restarts whether or not the plan succeeds, so failures are retried at the
			// same interval.
			RestartReplanTimer();
			m_pathPlanParams.StartPos = m_agent.GetPathAgentFootPos();
			if (m_pathPlanner.Item.Plan(m_pathPlanParams.StartPos, m_pathPlanParams.GoalPos) == PathPlanner.ePlanStatus.kPlanSucceeded)
			{
				m_agent.OnPathPlanSucceeded(this);
			}
			else
			{
				m_agent.OnPathPlanFailed();
			}
		}

		public void RestartReplanTimer()
		{
			m_replanTimeRemaining = m_pathPlanParams.ReplanInterval;
		}

		public Vector3[] GetSolutionPath()
		{
			return m_pathPlanner.Item.GetSolutionPath(m_pathPlanParams.StartPos, m_pathPlanParams.GoalPos);
		}

		public int CompareTo(PathRequest other)
		{
			// Requests sort by ascending priority.
			return m_priority.CompareTo(other.m_priority);
		}

		private int m_priority;
		private PathPlanParams m_pathPlanParams;
		private Pool<PathPlanner>.Node m_pathPlanner;
		private float m_replanTimeRemaining;
		private IPathAgent m_agent;
	}

}
