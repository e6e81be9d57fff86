using UnityEngine;

public partial class SimpleSpriteAnimator
{
	private const string MainTexture = "_MainTex";

	public virtual void Process()
	{
		// lastDeltaTime holds the clock at the last call, so the second call in the same frame adds
		// nothing; with dontPause the clock is real time and the sprite plays on while timeScale is 0.
		float now = dontPause ? Time.realtimeSinceStartup : Time.time;
		float deltaTime = now - lastDeltaTime;
		lastDeltaTime = now;
		if (isActive == false
			|| (timesToPlay > 0 && times >= timesToPlay))
		{
			return;
		}
		
		if (isBillboard == true)
		{
			Transform target = lookAtTarget != null
				? lookAtTarget
				: (Camera.main != null ? Camera.main.transform : null);
			if (target != null)
			{
				thisTransform.LookAt(target.position);
			}
		}
		
		// The first call after Start only shows the start frame.
		if (lastIndex >= 0)
		{
			indexFloat += deltaTime * framesPerSecond;
		}
		while (indexFloat >= 1.0f)
		{
			indexFloat -= 1.0f;
			int next = index + (playReverse ? -1 : 1);
			if (next < 0 || next >= totalFrames)
			{
				// One play is over; timesToPlay 0 loops forever, clampForever holds the last frame.
				times++;
				if (timesToPlay > 0 && times >= timesToPlay)
				{
					indexFloat = 0.0f;
					if (clampForever == false)
					{
						Stop();
						return;
					}
					break;
				}
				next = playReverse ? totalFrames - 1 : 0;
			}
			index = next;
		}
		
		if (lastIndex != index)
		{
			UpdateMaterial();
			lastIndex = index;
		}
	}

	public virtual void UpdateMaterial()
	{
		// Tiles are counted along rows of uvAnimationTileX from the sheet's (or sprite region's) origin.
		int columns = Mathf.Max(uvAnimationTileX, 1);
		Vector2 tile = new Vector2(1.0f / columns, 1.0f / Mathf.Max(uvAnimationTileY, 1));
		thisMaterial.SetTextureOffset(uvAnimationTileX != 0 ? "uvOffset" + uvAnimationTileX : MainTexture,
		                              new Vector2(spriteRegion.x + (index % columns) * tile.x, spriteRegion.y + (index / columns) * tile.y));
	}
}
