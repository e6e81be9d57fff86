/*
 * On the event, plays on each Animation the clip named by the entry at the same index in the
 * parallel string array.
 */
using UnityEngine;

public class AnimationEventObjects : MonoBehaviour
{
	public Animation[] 		objectToActivate;
	public string[] 		nomeDaAnimacao;

	void OnPlayAnimation ()
	{
		for (int i = 0; i < objectToActivate.Length; i++)
			objectToActivate[i].Play(nomeDaAnimacao[i]);
	}
}
