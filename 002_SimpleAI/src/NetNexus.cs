/*
 * Plays the nexus's destruction: the sound plays, the static model gives way to the animated one,
 * and when the sound ends the nexus's layer is reported to the scene. Start registers the nexus
 * with the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetNexus : MonoBehaviour
{
	public GameObject sourceStatic;
	public GameObject sourceAnim;
	
	public List<Transform> sourcePivots;
	
	public AudioSource nexusDestroyedAudio;

	string win;
	
	void Start() {
		sourceAnim.SetActive(false);
		NetSceneInitializer.instance.SetNexus(this, gameObject.layer);
	}
	
	public void DestroyNexus() {
		nexusDestroyedAudio.Play();
		sourceStatic.SetActive(false);
		sourceAnim.SetActive(true);
		Invoke("Finish", nexusDestroyedAudio.clip.length);
	}
	
	public void Finish() {
		NetSceneInitializer.instance.OnDestroyNexus(GetComponent<NetAttributesController>().myLayer);
	}
}
