using UnityEngine;

/// <summary>
/// Keeps a unit's health bar over its parent on screen, lifted by offSetY, and sets side colours
/// for the bar and minimap.
/// </summary>
public class NetHealthBar : MonoBehaviour
{

	public float offSetY;

	Camera cam;
	Camera GUICam;

	public Transform MyParent {
		set {
		}
	}

	Transform myParent;

	public Material redMaterial;
	public Material blueMaterial;
	public Material redMinimap;
	public Material blueMinimap;

	/// <summary>
	/// A static flag, so it hides the bars of every unit at once.
	/// </summary>
	public static bool deactiveBar = false;

	bool look;

	Renderer[] renderers;

	void AwakeHealth() {
	}
	
	bool bAwaked;

	public bool dead;
	public bool hidden;

	public void UpdateRenderers() {
	}

	public void SetLayerSide() {
	}

	void LateUpdate() {
	}
}
