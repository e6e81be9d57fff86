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
			Initialize (_pointCount, new Vector3[_pointCount]);
		}

		public PolylinePathway (int _pointCount, Vector3[] _points)
		{
			Initialize (_pointCount, _points);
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
			pointCount = _pointCount;
			points = new Vector3[pointCount];
			lengths = new float[pointCount];
			totalPathLength = 0;
			for (int i = 0; i < pointCount; i++)
			{
				points[i] = _points[i];
				if (i > 0)
				{
					segmentLength = Vector3.Distance (points[i - 1], points[i]);
					totalPathLength += segmentLength;
				}
				lengths[i] = totalPathLength;
			}
		}

		public float TotalPathLength
		{
			get { return totalPathLength; }
		}

		/// <summary>
		/// The point the given distance along the path from its first point, held at the two ends.
		/// </summary>
		public Vector3 MapPathDistanceToPoint (float pathDistance)
		{
			if (pointCount < 2 || pathDistance <= 0)
			{
				return points[0];
			}
			int i = 1;
			while (i < pointCount - 1 && lengths[i] < pathDistance)
			{
				i++;
			}
			segmentLength = lengths[i] - lengths[i - 1];
			return Vector3.Lerp (points[i - 1], points[i], (pathDistance - lengths[i - 1]) / segmentLength);
		}

		private int pointCount;				// Number of points in the circuit
		private Vector3[] points;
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
