using UnityEngine;

public class InGameItemStoreButton : MonoBehaviour
{
}
