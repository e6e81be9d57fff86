using UnityEngine;
using System.Linq;

/// <summary>
/// Not a MonoBehaviour, and its members are static, so no instance or GameObject is needed.
/// </summary>
public class Util  
{
	/// <summary>
	///  Updates the assigned transform with the values from the matrix, assumes that this matrix has a perfect TRS
	/// </summary>
	public static void TransformFromMatrix(Matrix4x4 matrix, Transform trans)
	{
	}
	
	/// <summary>
	/// Matrix4x4 is a struct, so ref is what lets the caller's matrix see the change. Without it
	/// only a copy would be altered.
	/// </summary>
	public static void TranslateMatrix(ref Matrix4x4 m, Vector3 position)
	{
	}
}

public class DrawArea
{	
	public DrawArea (Vector3 min, Vector3 max)	
	{		
	}
	
	public void DrawLine (Vector3 a, Vector3 b, Color c) 
	{		
	}	

	public void DrawRay (Vector3 start, Vector3 dir, Color c) 
	{		
	}
 		
	public void DrawRect (Vector3 a, Vector3 b, Color c) 
	{		
	}	

	public void DrawDiamond (Vector3 a, Vector3 b, Color c) 
	{
	}	
	
	/// <summary>
	/// Overloads are picked by argument count: three arguments call the two-corner DrawRect above,
	/// four call this one.
	/// </summary>
	public void DrawRect (Vector3 corner, Vector3 dirA, Vector3 dirB, Color c) 
	{
	}	
	
	public void DrawCube (Vector3 corner, Vector3 dirA, Vector3 dirB, Vector3 dirC, Color c)
	{
	}	
}

public class SmoothFollower
{
    private float smoothingTime;
    private float prediction;	// how much to predict the target value in the next smoothingTime seconds. For fast moving objects / players with latency
	
	/// <summary>
	/// There are two constructors, one without a prediction argument and one with it.
	/// </summary>
	public SmoothFollower(float smoothingTime)
	{
	}
	
	public SmoothFollower(float smoothingTime, float prediction)
	{
	}
}
