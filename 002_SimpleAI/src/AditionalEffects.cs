/*
 * Swaps the child skinned mesh to a death material and shows a death sprite on Death. Respawn
 * restores the material captured at Start and hides the sprite again.
 */
using UnityEngine;

public class AditionalEffects : MonoBehaviour {

	public Material deathMaterial;
	public Transform deathSprite;
	void Start()
	{
		skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		standardMaterial = skinnedMeshRenderer.material;
		deathSprite.gameObject.SetActive(false);
	}

	void Death()
	{
		skinnedMeshRenderer.material = deathMaterial;
		deathSprite.gameObject.SetActive(true);
	}

	void Respawn()
	{
		skinnedMeshRenderer.material = standardMaterial;
		deathSprite.gameObject.SetActive(false);
	}

	private SkinnedMeshRenderer skinnedMeshRenderer;
	Material standardMaterial;
}
