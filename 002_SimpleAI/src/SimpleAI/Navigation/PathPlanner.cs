using UnityEngine;

using SimpleAI.Navigation;
using SimpleAI.Planning;
using SimpleAI.Steering;
using SimpleAI;

namespace SimpleAI.Navigation
{
	/// <summary>
	/// Path planning on top of AStarPlanner; one instance per search, handed out through
	/// Pool&lt;PathPlanner&gt; in PathRequest.
	/// </summary>
	public class PathPlanner : AStarPlanner
	{
		public PathPlanner()
			: base()
		{
		}

		/// <summary>
		/// Overrides Planner.Start, so the base version runs only if this method calls base.Start.
		/// </summary>
		public override void Start(IPlanningWorld world)
		{
		}

		/// <summary>
		/// Private to this class; Planner keeps its own private m_world, which this class cannot
		/// read.
		/// </summary>
		private IPathTerrain m_pathTerrain;
	}
}
