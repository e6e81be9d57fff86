/*
 * Holds the state of a tiled texture animation and sets offset and scale on a renderer material.
 * Start picks either a per-renderer copy or the shared material, fixes the starting index, and can
 * map a pixel region into UV space. Update and FixedUpdate both call Process, so it runs every
 * frame and every physics step. Activate, Deactivate and Stop toggle the renderer and reset the
 * counters. Deactivate also rebinds the material through SetMaterial, which resets offset and
 * scale.
 */
using System;
using UnityEngine;
[Serializable]
public partial class SimpleSpriteAnimator : MonoBehaviour
{
	public virtual void Start()
	{
		// When sharedMaterial is false, Renderer.material gives a per-renderer instance, so later
		// offset changes don't reach other renderers using the same asset.
		thisMaterial = true != sharedMaterial
			? GetComponent<Renderer>().material
			: GetComponent<Renderer>().sharedMaterial;
		
		thisTransform = transform;
		
		// A reverse run that starts at frame 0 starts at the last frame instead. With totalFrames
		// 15, index becomes 14.
		if ((playReverse == true)
			&& (index == 0))
		{
			index = totalFrames - 1;
		}
		index = Mathf.Clamp(index, 0, totalFrames - 1);
		// -1 never equals a clamped index, so the first comparison with index sees a change.
		lastIndex = -1;
		
		if (setSpriteRegion == true)
		{
			// Pixel values divided by texture size give UV fractions. Region 128x128 on a 512x512
			// texture becomes (0,0,0.25,0.25).
			spriteRegion = new Rect(pixelSpriteRegion.x / thisMaterial.mainTexture.width,
			                        pixelSpriteRegion.y / thisMaterial.mainTexture.height,
			                        pixelSpriteRegion.width / thisMaterial.mainTexture.width, 
			                        pixelSpriteRegion.height / thisMaterial.mainTexture.height);
			// With nonzero uvAnimationTileX, the property name is "uvOffset" plus the tile count.
			// The x offset moves in by 1/24 (about 0.042) at the default tile count.
			thisMaterial.SetTextureOffset(uvAnimationTileX != 0
			                              ? "uvOffset" + uvAnimationTileX
			                              : MainTexture,
			                              new Vector2((float)(spriteRegion.x + (1.0 / (float)uvAnimationTileX)), spriteRegion.y));
			// Width and height each shrink by two tiles' worth of UV: 2/24 with the defaults.
			thisMaterial.SetTextureScale(uvAnimationTileX != 0
			                             ? "uvOffset" + uvAnimationTileX
			                             : MainTexture, 
			                             new Vector2((float)(spriteRegion.width - (2.0 / (float)uvAnimationTileX)),
			                                         (float)(spriteRegion.height - (2.0 / (float)uvAnimationTileY))));
		}
	}
	
	public int uvAnimationTileX = 24;
	
	public int uvAnimationTileY = 24;
	
	public bool setSizeUsingUV = false;
	
	public bool setSpriteRegion = false;
	
	public Rect pixelSpriteRegion = new Rect(0, 0, 128.0f, 128.0f);
	
	public float framesPerSecond = 10.0f;
	
	public int timesToPlay = 0;
	
	public float indexFloat = 0.0f;
	
	public int index = 0;
	
	public int totalFrames = 15;
	
	public int times = 0;
	
	public int lastIndex;
	
	public bool isActive = true;
	
	public bool isBillboard = false;
	
	public bool sharedMaterial = false;
	
	public bool playReverse = false;
	
	public bool clampForever = false;
	
	private Rect spriteRegion;
	
	private Material thisMaterial = null;
	
	private Transform thisTransform = null;
	
	public Transform lookAtTarget;
	
	private float lastDeltaTime = 0.0f;
	
	public bool dontPause = false;
	
	public virtual void Update()
	{
		Process();
	}
	
	public virtual void FixedUpdate()
	{
		Process();
	}
	
	public virtual void Activate()
	{
		GetComponent<Renderer>().enabled = true;
		isActive = true;
		index = 0;
		times = 0;
	}
	
	public virtual void Deactivate()
	{
		GetComponent<Renderer>().enabled = false;
		isActive = false;
		index = 0;
		lastIndex = 0;
		// Index and lastIndex are both 0 here, so a later Stop skips UpdateMaterial.
		SetMaterial(sharedMaterial
		            ? GetComponent<Renderer>().sharedMaterial
		            : GetComponent<Renderer>().material);
	}
	
	public virtual void Stop()
	{
		isActive = false;
		GetComponent<Renderer>().enabled = false;
		index = 0;
		// UpdateMaterial runs only when the frame index changed since it was last applied.
		if (lastIndex != index)
		{
			UpdateMaterial();
			lastIndex = index;
		}
	}
	
	public virtual void SetMaterial(Material newMaterial)
	{
		thisMaterial = newMaterial;
		thisMaterial.SetTextureOffset(uvAnimationTileX != 0 ? "uvOffset" + uvAnimationTileX : MainTexture, Vector2.zero);
		// With setSizeUsingUV, the scale covers one tile, 1/24 by 1/24 by default. Otherwise the
		// scale is 1 for the whole texture.
		thisMaterial.SetTextureScale(uvAnimationTileX != 0 ? "uvOffset" + uvAnimationTileX : MainTexture, setSizeUsingUV == true ? new Vector2((float)(1.0 / (float)uvAnimationTileX), (float)(1.0 / (float)uvAnimationTileY)) : Vector2.one);
	}
}
