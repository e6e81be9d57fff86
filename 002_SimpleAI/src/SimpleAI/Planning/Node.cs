namespace SimpleAI.Planning
{
	public class Node
	{
	}
}
