using UnityEngine;

public class MapSelectionTemplate : MonoBehaviour {
	SetUpMatch setupMatchGO;

	public UIProgressBar badge0;
	public UIProgressBar badge1;
	public UIProgressBar badge2;


	public UIProgressBar objectiveTick1;
	public UIProgressBar objectiveTick2;
	
	public GUIButtonState selectButton;
	public Texture2D sourceImage;
	public Texture2D timeAttackImage;
	public Texture2D survivalImage;
	
	public Transform locked;
	
	public bool isLocked;
	public bool fullVersionButton;


	MapsAttributesController attributes;

	public void SetMap(MapsAttributesController attributes)
	{
	}
}
