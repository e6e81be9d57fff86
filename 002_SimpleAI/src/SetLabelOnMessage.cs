/*
 * Shows a floating GUIText label for this object. The label is created on the first SetLabel
 * message and destroyed when the component is disabled.
 */
using UnityEngine;

public class SetLabelOnMessage : MonoBehaviour {

	public GameObject prefabLabel;
	public float maxDistance = 100;
	public bool clampToScreen = false;
	public float clampBorderSize = 0.05f;
	
	private Transform target = null;
	private Camera cam = null;
	private GUIText label = null;
	private Transform labelTransform;
	private Transform camTransform;

	void SetLabel(string text)
	{
		if (label == null)
		{
			target = transform;
			cam = Camera.main;
			camTransform = cam.transform;
			label = ((GameObject)Instantiate(prefabLabel)).guiText;
			labelTransform = label.transform;
		}
		label.text = text;
	}

	void SetColor(Color color)
	{
		if (label != null)
			label.material.color = color;
	}

	void OnDisable()
	{
		if (label != null)
			Destroy(label.gameObject);
		label = null;
	}
	
	void LateUpdate()
	{
		if (label == null)
			return;
		// Viewport coordinates, which run 0–1 across the screen, place the GUIText directly. With
		// a border of 0.05, a label is held between 0.05 and 0.95.
		Vector3 pos = cam.WorldToViewportPoint(target.position);
		if (clampToScreen)
		{
			pos.x = Mathf.Clamp(pos.x, clampBorderSize, 1.0f - clampBorderSize);
			pos.y = Mathf.Clamp(pos.y, clampBorderSize, 1.0f - clampBorderSize);
		}
		labelTransform.position = pos;
		// Negative z means the object is behind the camera. The label is hidden then, and also
		// beyond maxDistance.
		label.enabled = pos.z > 0 && Vector3.Distance(camTransform.position, target.position) <= maxDistance;
	}
}
