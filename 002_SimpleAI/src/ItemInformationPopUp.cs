using UnityEngine;

public class ItemInformationPopUp : MonoBehaviour
{
}
