using UnityEngine;

public partial class SimpleSpriteAnimator
{
	private const string MainTexture = "_MainTex";

	public virtual void Process()
	{
	}

	public virtual void UpdateMaterial()
	{
	}
}
