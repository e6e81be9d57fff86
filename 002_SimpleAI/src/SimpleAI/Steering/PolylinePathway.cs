using UnityEngine;

namespace SimpleAI.Steering
{
	public class PolylinePathway : Pathway
	{
		public PolylinePathway ()
		{

		}

		/// <summary>
		/// Point count and point array are separate arguments, so the count is not read from the
		/// array length.
		/// </summary>
		public PolylinePathway (int _pointCount)
		{
		}

		public PolylinePathway (int _pointCount, Vector3[] _points)
		{
		}

		/// <summary>
		/// Reuses an existing pathway with a new point set instead of allocating another one.
		/// </summary>
		public void ReInitialize (int _pointCount, Vector3[] _points)
		{
			Initialize (_pointCount, _points);
		}

		private void Initialize (int _pointCount, Vector3[] _points)
		{
		}

		private int pointCount;				// Number of points in the circuit
		private float segmentLength;
		private float segmentProjection;
		/// <summary>
		/// With segments of length 2, 3 and 4 the entries are 2, 5 and 9, so entry i is the
		/// distance walked by the end of segment i.
		/// </summary>
		private float[] lengths;			// A(i) holds the accumulated length of the path up through segment i
		private float totalPathLength;		// Sum total of pathway length
	}
}
