namespace SimpleAI.Navigation
{
	public interface IPathRequestQuery
	{
	}
}
