/*
 * Small math and debug-drawing helpers. They convert a matrix into a transform, map unit-space
 * points into a box for Debug.DrawLine, and hold smoothing settings.
 */
using UnityEngine;
using System.Linq;

public class Util  
{
	/// <summary>
	///  Updates the assigned transform with the values from the matrix, assumes that this matrix has a perfect TRS
	/// </summary>
	public static void TransformFromMatrix(Matrix4x4 matrix, Transform trans)
	{
		Vector3 x = new Vector3(matrix.m00, matrix.m10, matrix.m20);
		Vector3 y = new Vector3(matrix.m01, matrix.m11, matrix.m21);
		Vector3 z = new Vector3(matrix.m02, matrix.m12, matrix.m22);
		// Scale is the length of each basis column. A matrix scaled by 2 on x has a first column
		// of length 2.
		trans.localScale = new Vector3(x.magnitude, y.magnitude, z.magnitude);
		trans.rotation = Quaternion.LookRotation(z, y);
		trans.position = new Vector3(matrix.m03, matrix.m13, matrix.m23);
	}
	
	/// <summary>
	/// Adds only to the translation column, changing the matrix in place through ref.
	/// </summary>
	public static void TranslateMatrix(ref Matrix4x4 m, Vector3 position)
	{
		m.m03 += position.x;
		m.m13 += position.y;
		m.m23 += position.z;
	}
}

public class DrawArea
{	
	private Vector3 min;
	private Vector3 max;

	public DrawArea (Vector3 min, Vector3 max)	
	{		
		this.min = min;
		this.max = max;
	}
	
	private Vector3 Point (Vector3 p)
	{
		// Maps p from 0–1 space into the box. With min (0,0,0) and max (10,20,0), the point
		// (0.5,0.5,0) becomes (5,10,0).
		return min + Vector3.Scale(p, max - min);
	}
	
	public void DrawLine (Vector3 a, Vector3 b, Color c) 
	{		
		Debug.DrawLine(Point(a), Point(b), c);
	}	

	public void DrawRay (Vector3 start, Vector3 dir, Color c) 
	{		
		DrawLine(start, start + dir, c);
	}
 		
	public void DrawRect (Vector3 a, Vector3 b, Color c) 
	{		
		// Treats a and b as opposite corners in the x-y plane, at a's depth.
		DrawRect(a, new Vector3(b.x - a.x, 0, 0), new Vector3(0, b.y - a.y, 0), c);
	}	

	public void DrawDiamond (Vector3 a, Vector3 b, Color c) 
	{
		// The midpoints of the box's sides become the diamond's corners.
		Vector3 left = new Vector3(a.x, (a.y + b.y) / 2, a.z), right = new Vector3(b.x, left.y, a.z);
		Vector3 bottom = new Vector3((a.x + b.x) / 2, a.y, a.z), top = new Vector3(bottom.x, b.y, a.z);
		DrawLine(left, top, c);
		DrawLine(top, right, c);
		DrawLine(right, bottom, c);
		DrawLine(bottom, left, c);
	}	
	
	public void DrawRect (Vector3 corner, Vector3 dirA, Vector3 dirB, Color c) 
	{
		DrawLine(corner, corner + dirA, c);
		DrawLine(corner + dirA, corner + dirA + dirB, c);
		DrawLine(corner + dirA + dirB, corner + dirB, c);
		DrawLine(corner + dirB, corner, c);
	}	
	
	/// <summary>
	/// Draws the two faces spanned by dirA and dirB, then the four edges along dirC that join them.
	/// </summary>
	public void DrawCube (Vector3 corner, Vector3 dirA, Vector3 dirB, Vector3 dirC, Color c)
	{
		DrawRect(corner, dirA, dirB, c);
		DrawRect(corner + dirC, dirA, dirB, c);
		DrawRay(corner, dirC, c);
		DrawRay(corner + dirA, dirC, c);
		DrawRay(corner + dirB, dirC, c);
		DrawRay(corner + dirA + dirB, dirC, c);
	}	
}

public class SmoothFollower
{
    private float smoothingTime;
    private float prediction;	// how much to predict the target value in the next smoothingTime seconds. For fast moving objects / players with latency
	
	public SmoothFollower(float smoothingTime)
	{
		this.smoothingTime = smoothingTime;
		// Without an explicit value, prediction defaults to 1.
		prediction = 1;
	}
	
	public SmoothFollower(float smoothingTime, float prediction)
	{
		this.smoothingTime = smoothingTime;
		this.prediction = prediction;
	}
}
