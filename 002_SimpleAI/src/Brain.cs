using UnityEngine;

/// <summary>
/// What the character's AISensor saw in its last step.
/// </summary>
public class Brain : MonoBehaviour
{
	public int heroFriends;
	public int heroOpponents;
	public int minionFriends;
	public int minionOpponents;
	public int towerFriends;
	public int towerOpponents;
}
