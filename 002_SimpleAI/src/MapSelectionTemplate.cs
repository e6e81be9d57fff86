/*
 * Draws one map card. SetMap links the card and its map in both directions, shows the lock, picks
 * the background texture from the primary objective and wires the select button to the map's
 * LoadMap.
 */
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
		this.attributes = attributes;
		attributes.card = this;
		isLocked = attributes.isLocked || fullVersionButton;
		locked.gameObject.SetActive(isLocked);
		// TIME_ATTACK and SURVIVAL have their own images; every other objective falls back to
		// sourceImage.
		renderer.material.mainTexture = attributes.primaryObjective == MapInfoLoader.PrimaryObjective.TIME_ATTACK ? timeAttackImage
			: attributes.primaryObjective == MapInfoLoader.PrimaryObjective.SURVIVAL ? survivalImage : sourceImage;
		// The button follows only the map's own lock, so a premium card stays pressable and
		// LoadMap can start the full-version purchase.
		selectButton.SetState(!attributes.isLocked);
		selectButton.onPress = attributes.LoadMap;
	}
}
