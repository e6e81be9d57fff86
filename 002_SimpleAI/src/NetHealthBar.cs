/*
 * Keeps a floating health bar over its parent unit. Each frame it projects the parent's position,
 * raised by offSetY, from the main camera into the GUI camera. It takes its colour, and the colour
 * of the parent's minimap icons, from the parent's side. Setup runs on the first LateUpdate, after
 * MyParent has been assigned.
 */
using UnityEngine;

public class NetHealthBar : MonoBehaviour
{

	public float offSetY;

	Camera cam;
	Camera GUICam;

	public Transform MyParent {
		set {
			myParent = value;
		}
	}

	Transform myParent;

	public Material redMaterial;
	public Material blueMaterial;
	public Material redMinimap;
	public Material blueMinimap;

	public static bool deactiveBar = false;

	bool look;

	Renderer[] renderers;

	void AwakeHealth() {
		cam = Camera.main;
		foreach(Camera c in Camera.allCameras)
			if((c.cullingMask & (1 << LayerMask.NameToLayer("GUI"))) != 0 && c != cam) GUICam = c;
		UpdateRenderers();
		SetLayerSide();
		bAwaked = true;
	}
	
	bool bAwaked;

	public bool dead;
	public bool hidden;

	public void UpdateRenderers() {
		renderers = GetComponentsInChildren<Renderer>();
	}

	public void SetLayerSide() {
		int layer = myParent.gameObject.layer;
		bool blue = layer == LayerMask.NameToLayer("BlueSide") || layer == LayerMask.NameToLayer("BlueStructures");
		foreach(Renderer r in renderers) r.material = blue ? blueMaterial : redMaterial;
		foreach(Renderer r in myParent.GetComponentsInChildren<Renderer>())
			if(r.gameObject.layer == LayerMask.NameToLayer("Minimap")) r.material = blue ? blueMinimap : redMinimap;
	}

	void LateUpdate() {
		if(!bAwaked) AwakeHealth();
		// Renderers are toggled only when visibility changes; the static deactiveBar hides every
		// bar at once.
		bool show = !(dead || hidden || deactiveBar);
		if(show != look){
			look = show;
			foreach(Renderer r in renderers) r.enabled = show;
		}
		if(show && cam && GUICam)
			transform.position = GUICam.ScreenToWorldPoint(cam.WorldToScreenPoint(myParent.position + Vector3.up * offSetY));
	}
}
