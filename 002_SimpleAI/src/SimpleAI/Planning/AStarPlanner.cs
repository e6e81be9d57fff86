namespace SimpleAI.Planning
{
	public class AStarPlanner : Planner
	{
	}
}
