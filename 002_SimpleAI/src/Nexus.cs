using UnityEngine;
using System.Collections.Generic;

public class Nexus : MonoBehaviour {
    public GameObject sourceStatic;
    public GameObject sourceAnim;
    public List<Transform> sourcePivots;

    public AudioSource nexusDestroyedAudio;

	void Start () {

	}

    public void DestroyNexus()
    {
    }

    public void Finish()
    {
    }
}
