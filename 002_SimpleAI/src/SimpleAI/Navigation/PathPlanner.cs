/*
 * Adapts the A* planner to a cell terrain. World positions become cell indices, neighbours come
 * from the terrain, and each step costs the straight distance between cell centres.
 */
using System.Collections.Generic;
using UnityEngine;

using SimpleAI.Navigation;
using SimpleAI.Planning;
using SimpleAI.Steering;
using SimpleAI;

namespace SimpleAI.Navigation
{
	public class PathPlanner : AStarPlanner
	{
		public PathPlanner()
			: base()
		{
		}

		public override void Start(IPlanningWorld world)
		{
			base.Start(world);
			m_pathTerrain = world as IPathTerrain;
			// The world must be an IPathTerrain, or the cast gives null and this line throws. Node
			// storage is resized only when the terrain's cell count differs from the current one.
			if (m_pathTerrain.NumberOfCells != m_maxNumberOfNodes)
			{
				Awake(m_pathTerrain.NumberOfCells);
			}
		}

		public ePlanStatus Plan(Vector3 startPos, Vector3 goalPos)
		{
			return Plan(m_pathTerrain.GetCellIndex(startPos), m_pathTerrain.GetCellIndex(goalPos));
		}

		/// <summary>
		/// The start position, the centres of the cells between, the goal position.
		/// </summary>
		public Vector3[] GetSolutionPath(Vector3 startPos, Vector3 goalPos)
		{
			List<Vector3> path = new List<Vector3>();
			path.Add(goalPos);
			// Walks back from the goal's parent and stops before the node with no parent, the
			// start. The start and goal cells are replaced by the exact positions, so a two-cell
			// plan yields just startPos and goalPos.
			for (Node node = m_goalNode.Parent; node != null && node.Parent != null; node = node.Parent)
			{
				path.Insert(0, m_pathTerrain.GetCellCenter(node.Index));
			}
			path.Insert(0, startPos);
			return path.ToArray();
		}

		protected override void GetNeighbors(int index, List<int> neighbors)
		{
			m_pathTerrain.GetNeighbors(index, neighbors);
		}

		protected override float GetDistance(int fromIndex, int toIndex)
		{
			return Vector3.Distance(m_pathTerrain.GetCellCenter(fromIndex), m_pathTerrain.GetCellCenter(toIndex));
		}

		private IPathTerrain m_pathTerrain;
	}
}
