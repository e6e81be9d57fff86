/*
 * Holds a list of renderers set in the inspector and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class InspireComponent : MonoBehaviour {

	public List<Renderer> fireList;
}
