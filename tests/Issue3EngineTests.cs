/*
 * Steps two timed effects frame by frame: a sprite sheet that plays once and then hides, and a
 * text that turns opaque, fades to clear and drops its iTween.
 */
using UnityEngine;
using Xunit;

public class Issue3EngineTests : World
{
	[Fact]
	public void SpriteSheetPlaysItsTilesOnceThenStops()
	{
		var go = new GameObject("Explosion", typeof(MeshRenderer));
		var sprite = go.AddComponent<SimpleSpriteAnimator>();
		sprite.uvAnimationTileX = 4;
		sprite.uvAnimationTileY = 2;
		sprite.totalFrames = 8;
		sprite.framesPerSecond = 10;
		sprite.timesToPlay = 1;
		Material material = go.renderer.material;

		// With a 0.02 s step, 8 frames are 0.16 s at 10 fps, which gives tile 1. 28 frames are
		// 0.56 s, giving tile 5 at column 1, row 1 of the 4×2 sheet, so the offset is (0.25, 0.5).
		Frames(8);
		Assert.Equal(1, sprite.index);
		Frames(20);
		Assert.Equal(5, sprite.index);
		Assert.Equal(new Vector2(0.25f, 0.5f), material.GetTextureOffset("uvOffset4"));
		Assert.True(go.renderer.enabled);

		Frames(18);
		Assert.False(sprite.isActive);
		Assert.False(go.renderer.enabled);
		Assert.Equal(Vector2.zero, material.GetTextureOffset("uvOffset4"));
	}

	[Fact]
	public void TextFadesToClearAfterItsLiveTime()
	{
		var fade = new GameObject("Banner").AddComponent<TimedFadeText>();
		fade.liveTime = 0.5f;
		fade.fadeTime = 1;
		fade.guiText.material.color = new Color(1, 0, 0, 0.2f);

		Frames(20);
		Assert.Equal(1, fade.guiText.material.color.a);
		Frames(25);
		Assert.InRange(fade.guiText.material.color.a, 0.01f, 0.99f);
		Frames(45);
		Assert.Equal(new Color(1, 0, 0, 0), fade.guiText.material.color);
		Assert.Null(fade.GetComponent<iTween>());
	}
}
