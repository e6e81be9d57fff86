/*
 * Tags a transform with the character anchor point it stands for, chosen from a fixed list.
 */
using UnityEngine;

public class AnchorPivot : MonoBehaviour {

	public		PivotPosition	pivotPosition;
	public		enum PivotPosition
	{
		top,
		head,
		rip,
		feet,
		cameraTarget,
		cameraPivot,
		offsetPivot
	};
}
