using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public GameObject[] TEAMLIST = new GameObject[0];
	public GameObject HERO;
}
