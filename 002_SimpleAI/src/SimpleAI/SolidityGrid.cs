/*
 * A grid of cells with a solid flag per cell, used as path terrain. A cell's index is its row
 * times the column count plus its column. GetNeighbors offers the up to four side neighbours that
 * lie inside the grid and are not solid.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleAI.Navigation;

namespace SimpleAI
{
	public class SolidityGrid : Grid, IPathTerrain
	{
		public SolidityGrid()
		{
		}

		public override void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
			base.Awake(origin, numRows, numCols, cellSize, show);
			m_solidList = new bool[numRows, numCols];
		}

		public void SetSolidity(bool[,] solidityList)
		{
			// The array is kept by reference and must be numRows by numCols.
			m_solidList = solidityList;
		}

		public void SetSolidity(int cellIndex, bool bSolid)
		{
			// With 10 columns, index 23 is row 2, column 3.
			m_solidList[cellIndex / m_numCols, cellIndex % m_numCols] = bSolid;
		}

		public void SetSolidity(Vector3 cellPos, bool bSolid)
		{
			SetSolidity(GetCellIndex(cellPos), bSolid);
		}

		/// <summary>
		/// The open cells beside this one (left, right, below, above).
		/// </summary>
		public void GetNeighbors(int index, List<int> neighbors)
		{
			int row = index / m_numCols;
			int col = index % m_numCols;
			for (int i = 0; i < 4; i++)
			{
				int r = row + s_rowSteps[i];
				int c = col + s_colSteps[i];
				if (r >= 0 && r < m_numRows && c >= 0 && c < m_numCols && !m_solidList[r, c])
				{
					neighbors.Add(r * m_numCols + c);
				}
			}
		}

		public void Raycast2D(Ray ray, out Vector3 isectPt)
		{
			// Intersects the ray with the horizontal plane at the grid origin's height. A ray
			// parallel to that plane gives no finite point.
			isectPt = ray.GetPoint((m_origin.y - ray.origin.y) / ray.direction.y);
		}

		private bool[,] m_solidList;
		private static readonly int[] s_rowSteps = { 0, 0, -1, 1 };
		private static readonly int[] s_colSteps = { -1, 1, 0, 0 };
	}

}
