namespace SimpleAI.Navigation
{
	/// <summary>
	/// What a planner searches; a path planner needs it to be an IPathTerrain.
	/// </summary>
	public interface IPlanningWorld
	{
	}
}
