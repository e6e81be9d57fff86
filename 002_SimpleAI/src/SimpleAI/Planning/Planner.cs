/*
 * Base types for planning: a success test on nodes, a goal test, and an abstract planner that
 * holds the node budget, plan status and world. Awake sets the budget and marks the status
 * invalid, and Start attaches the world.
 */
using UnityEngine;

namespace SimpleAI.Planning
{
	public abstract class SuccessCondition
	{
		public abstract bool Evaluate(Node currentNode);
	}

	public class ReachedGoalNode_SuccessCondition : SuccessCondition
	{
		public ReachedGoalNode_SuccessCondition()
		{
		}

		public void Awake(Node goalNode)
		{
			m_goalNode = goalNode;
		}

		public override bool Evaluate(Node currentNode)
		{
			// The test uses reference equality: only the very node object passed to Awake counts
			// as the goal.
			return currentNode == m_goalNode;
		}

		private Node m_goalNode;
	}

	public abstract class Planner
	{
		public Planner()
		{
		}

		public virtual void Awake(int maxNumberOfNodes)
		{
			m_maxNumberOfNodes = maxNumberOfNodes;
			m_planStatus = ePlanStatus.kInvalid;
		}

		public virtual void Start(SimpleAI.Navigation.IPlanningWorld world)
		{
			m_world = world;
		}

		public virtual void OnDrawGizmos()
		{
		}

		public enum ePlanStatus
		{
			kInvalid = -1,
			kPlanning,
			kPlanSucceeded,
			kPlanFailed,
		};

		protected ePlanStatus m_planStatus;
		protected int m_maxNumberOfNodes;
		private SimpleAI.Navigation.IPlanningWorld m_world;
	}

}
