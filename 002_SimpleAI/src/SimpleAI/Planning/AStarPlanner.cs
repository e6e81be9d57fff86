using System.Collections.Generic;

namespace SimpleAI.Planning
{
	/// <summary>
	/// A* over the world's nodes; a derived planner gives the neighbours of a node and the distance
	/// between two nodes (also the estimate to the goal, so it must not overestimate).
	/// </summary>
	public abstract class AStarPlanner : Planner
	{
		public override void Awake(int maxNumberOfNodes)
		{
			base.Awake(maxNumberOfNodes);
			m_nodes = new Node[maxNumberOfNodes];
			for (int i = 0; i < maxNumberOfNodes; i++)
			{
				m_nodes[i] = new Node();
				m_nodes[i].Index = i;
			}
		}

		public ePlanStatus Plan(int startIndex, int goalIndex)
		{
			m_openList.Clear();
			m_goalNode = null;
			m_planStatus = ePlanStatus.kPlanFailed;
			if (startIndex < 0 || goalIndex < 0)
			{
				return m_planStatus;
			}
			foreach (Node node in m_nodes)
			{
				node.Parent = null;
				node.Open = false;
				node.Closed = false;
			}
			m_successCondition.Awake(m_nodes[goalIndex]);
			Node start = m_nodes[startIndex];
			start.G = 0;
			start.F = GetDistance(startIndex, goalIndex);
			start.Open = true;
			m_openList.Add(start);
			while (m_openList.Count > 0)
			{
				Node current = m_openList[0];
				foreach (Node node in m_openList)
				{
					if (node.F < current.F)
					{
						current = node;
					}
				}
				if (m_successCondition.Evaluate(current))
				{
					m_goalNode = current;
					m_planStatus = ePlanStatus.kPlanSucceeded;
					break;
				}
				m_openList.Remove(current);
				current.Open = false;
				current.Closed = true;
				m_neighbors.Clear();
				GetNeighbors(current.Index, m_neighbors);
				foreach (int index in m_neighbors)
				{
					Node neighbor = m_nodes[index];
					float g = current.G + GetDistance(current.Index, index);
					if (neighbor.Closed || (neighbor.Open && g >= neighbor.G))
					{
						continue;
					}
					neighbor.G = g;
					neighbor.F = g + GetDistance(index, goalIndex);
					neighbor.Parent = current;
					if (!neighbor.Open)
					{
						neighbor.Open = true;
						m_openList.Add(neighbor);
					}
				}
			}
			return m_planStatus;
		}

		protected abstract void GetNeighbors(int index, List<int> neighbors);

		protected abstract float GetDistance(int fromIndex, int toIndex);

		/// <summary>
		/// The goal node once a plan succeeded; its Parent links lead back to the start.
		/// </summary>
		protected Node m_goalNode;
		private Node[] m_nodes;
		private List<Node> m_openList = new List<Node>();
		private List<int> m_neighbors = new List<int>();
		private ReachedGoalNode_SuccessCondition m_successCondition = new ReachedGoalNode_SuccessCondition();
	}
}
