using UnityEngine;

using SimpleAI.Steering;
using SimpleAI.Navigation;

namespace SimpleAI.Navigation
{
	/// <summary>
	/// IComparable lets List.Sort and sorted collections order pending requests through CompareTo.
	/// </summary>
	public class PathRequest : System.IComparable<PathRequest>, IPathRequestQuery
	{
		public PathRequest()
		{
		}

		/// <summary>
		/// The planner comes in as a pool node, not a bare planner, because Pool.Return needs the
		/// node with its slot index to free that slot.
		/// </summary>
		public void Set(PathPlanParams planParams, Pool<PathPlanner>.Node pathPlanner, IPathAgent agent)
		{
		}

		public void Update(float deltaTimeInSeconds)
		{
		}

		public void RestartReplanTimer()
		{
		}

		public int CompareTo(PathRequest other)
		{
			return m_priority.CompareTo(other.m_priority);
		}

		private int m_priority;
		private PathPlanParams m_pathPlanParams;
		/// <summary>
		/// Pool node is a struct, so this field is a copy of the caller's node; both share the same
		/// Item reference when PathPlanner is a class.
		/// </summary>
		private Pool<PathPlanner>.Node m_pathPlanner;
		/// <summary>
		/// Counted down with the seconds passed to Update.
		/// </summary>
		private float m_replanTimeRemaining;
		private IPathAgent m_agent;
	}

}
