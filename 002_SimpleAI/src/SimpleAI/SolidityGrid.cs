using UnityEngine;

namespace SimpleAI
{
	public class SolidityGrid : Grid
	{
		public SolidityGrid()
		{
		}

		public override void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
		}

		/// <summary>
		/// Cells can be marked three ways: the whole grid at once, one cell by flat index, or the
		/// cell under a world position.
		/// </summary>
		public void SetSolidity(bool[,] solidityList)
		{
		}

		public void SetSolidity(int cellIndex, bool bSolid)
		{
		}

		public void SetSolidity(Vector3 cellPos, bool bSolid)
		{
		}

		public void Raycast2D(Ray ray, out Vector3 isectPt)
		{
			// C# requires an out parameter to be assigned on every path before the method returns.
			isectPt = Vector3.zero;
		}

		private bool[,] m_solidList;
	}

}
