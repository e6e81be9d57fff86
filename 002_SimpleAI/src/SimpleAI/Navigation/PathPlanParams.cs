namespace SimpleAI.Navigation
{
	public class PathPlanParams
	{
	}
}
