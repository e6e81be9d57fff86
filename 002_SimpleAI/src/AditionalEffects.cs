using UnityEngine;

public class AditionalEffects : MonoBehaviour {

	/// <summary>
	/// Swapped onto the model on death. standardMaterial keeps the material that was there before.
	/// </summary>
	public Material deathMaterial;
	public Transform deathSprite;
	void Start()
	{
	}

	/// <summary>
	/// Private, so only this class or Unity messaging by method name can call Death and Respawn. A
	/// rename silently breaks calls made by name.
	/// </summary>
	void Death()
	{
	}

	void Respawn()
	{
	}

	private SkinnedMeshRenderer skinnedMeshRenderer;
	Material standardMaterial;
}
