/*
 * Plays a nexus's destruction: the sound plays, the static model is swapped for the animated one,
 * and after the length of the sound the main menu loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nexus : MonoBehaviour {
    public GameObject sourceStatic;
    public GameObject sourceAnim;
    public List<Transform> sourcePivots;

    public AudioSource nexusDestroyedAudio;

	void Start () {
		sourceAnim.SetActive(false);
	}

    public void DestroyNexus()
    {
        nexusDestroyedAudio.Play();
        sourceStatic.SetActive(false);
        sourceAnim.SetActive(true);
        Invoke("Finish", nexusDestroyedAudio.clip.length);
    }

    public void Finish()
    {
        LoadingManager.instance.SetLoadingLevel(LoadingManager.MAIN_MENU);
    }
}
