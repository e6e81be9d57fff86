using UnityEngine;
using SimpleAI;

public class SolidityGridComponent : MonoBehaviour
{
	public Vector3 m_origin;
	public int m_numRows;
	public int m_numCols;
	public float m_cellSize = 1.0f;
	public SolidityGrid m_grid = new SolidityGrid();

	void Awake()
	{
		m_grid.Awake(m_origin, m_numRows, m_numCols, m_cellSize, false);
		for (int i = 0; i < m_grid.NumberOfCells; i++)
		{
			m_grid.SetSolidity(i, Physics.OverlapSphere(m_grid.GetCellCenter(i), m_cellSize / 2, 1 << LayerMask.NameToLayer("Obstaculo")).Length > 0);
		}
	}
}
