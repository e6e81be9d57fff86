namespace SimpleAI.Planning
{
	/// <summary>
	/// One node of a planner's search: G is the cost from the start, F adds the estimate to the goal.
	/// </summary>
	public class Node
	{
		public int Index;
		public float G;
		public float F;
		public Node Parent;
		public bool Open;
		public bool Closed;
	}
}
