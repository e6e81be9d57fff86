/*
 * Component whose BatteryStart method can be called but does nothing.
 */
using UnityEngine;

public class FastoTapAttack : MonoBehaviour
{
	public void BatteryStart()
	{
	}
}
