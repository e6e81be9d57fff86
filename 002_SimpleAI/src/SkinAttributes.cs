using UnityEngine;

/// <summary>
/// What a skin changes on its hero.
/// </summary>
public class SkinAttributes : MonoBehaviour
{
	public Material skinMaterial;
}
