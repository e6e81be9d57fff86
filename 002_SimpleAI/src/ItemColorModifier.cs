using UnityEngine;

public class ItemColorModifier : MonoBehaviour
{
	public void ItemFailModifier()
	{
	}
}
