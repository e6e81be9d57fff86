/*
 * Cell-indexed terrain a planner searches: cell count, cell lookup, cell centres and each cell's
 * neighbours.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SimpleAI.Navigation
{
	public interface IPathTerrain : IPlanningWorld
	{
		int NumberOfCells { get; }
		int GetCellIndex(Vector3 pos);
		Vector3 GetCellCenter(int index);
		void GetNeighbors(int index, List<int> neighbors);
	}
}
