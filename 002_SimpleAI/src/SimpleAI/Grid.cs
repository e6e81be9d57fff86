using UnityEngine;

namespace SimpleAI
{
	public class Grid
	{
		public virtual void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
		}
	}
}
