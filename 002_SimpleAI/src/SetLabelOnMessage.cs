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
	}

	void SetColor(Color color)
	{
	}

	void OnDisable()
	{
	}
	
	/// <summary>
	/// LateUpdate runs only after every Update in the frame has finished.
	/// </summary>
	void LateUpdate()
	{
	}
}
