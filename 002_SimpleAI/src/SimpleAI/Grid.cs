using UnityEngine;

namespace SimpleAI
{
	/// <summary>
	/// Rows run along z and columns along x from the origin; cell index = row * numCols + col.
	/// </summary>
	public class Grid
	{
		public virtual void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
			m_origin = origin;
			m_numRows = numRows;
			m_numCols = numCols;
			m_cellSize = cellSize;
		}

		public int NumberOfCells
		{
			get { return m_numRows * m_numCols; }
		}

		/// <summary>
		/// -1 when the position is outside the grid.
		/// </summary>
		public int GetCellIndex(Vector3 pos)
		{
			int col = Mathf.FloorToInt((pos.x - m_origin.x) / m_cellSize);
			int row = Mathf.FloorToInt((pos.z - m_origin.z) / m_cellSize);
			if (row < 0 || row >= m_numRows || col < 0 || col >= m_numCols)
			{
				return -1;
			}
			return row * m_numCols + col;
		}

		public Vector3 GetCellCenter(int index)
		{
			return m_origin + new Vector3((index % m_numCols + 0.5f) * m_cellSize, 0, (index / m_numCols + 0.5f) * m_cellSize);
		}

		protected Vector3 m_origin;
		protected int m_numRows;
		protected int m_numCols;
		protected float m_cellSize;
	}
}
