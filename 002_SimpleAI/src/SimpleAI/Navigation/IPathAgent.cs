namespace SimpleAI.Navigation
{
	public interface IPathAgent
	{
	}
}
