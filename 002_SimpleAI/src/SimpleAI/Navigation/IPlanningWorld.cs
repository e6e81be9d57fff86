namespace SimpleAI.Navigation
{
	public interface IPlanningWorld
	{
	}
}
