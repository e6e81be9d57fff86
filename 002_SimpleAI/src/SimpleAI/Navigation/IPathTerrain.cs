namespace SimpleAI.Navigation
{
	public interface IPathTerrain
	{
	}
}
