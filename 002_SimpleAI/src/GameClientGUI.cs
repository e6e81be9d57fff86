/*
 * Holds only a HUD width constant of 350 and has no behaviour.
 */
using UnityEngine;

public class GameClientGUI : MonoBehaviour 
{
	const float HUD_WIDTH = 350;
}
