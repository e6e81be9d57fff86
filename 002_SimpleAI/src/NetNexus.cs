using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Side base; destroying it plays the destroyed audio and swaps sourceStatic for sourceAnim.
/// </summary>
public class NetNexus : MonoBehaviour
{
	public GameObject sourceStatic;
	public GameObject sourceAnim;
	
	public List<Transform> sourcePivots;
	
	public AudioSource nexusDestroyedAudio;

	string win;
	
	void Start() {
	}
	
	public void DestroyNexus() {
	}
	
	public void Finish() {
	}
}
