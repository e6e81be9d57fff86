/*
 * Shows GUIText at startAlpha, then after liveTime seconds fades its material alpha to 0 over
 * fadeTime. The fade uses an iTween value tween that calls UpdateFade on each step.
 */
using UnityEngine;
using System;
[Serializable]
[RequireComponent(typeof(GUIText))]
public class TimedFadeText : MonoBehaviour
{
	public virtual void Start()
	{
		var textColor = guiText.material.color;
		guiText.material.color = new Color(textColor.r, textColor.g, textColor.b, startAlpha);
	}
	
	public float liveTime = 2.0f;
	
	public float fadeTime = 2.0f;
	
	private float time = 0.0f;
	
	private bool isFading = false;
	
	private float startAlpha = 1.0f;
	
	public virtual void Update()
	{
		time += Time.deltaTime;
		// isFading ensures the tween starts only once, though time keeps growing afterward.
		if (time > liveTime
			&& isFading == false)
		{
			isFading = true;
			iTween.ValueTo(gameObject, iTween.Hash("from", startAlpha, "to", 0, "time", fadeTime, "onupdate", "UpdateFade"));
		}
	}
	
	public virtual void UpdateFade(float alpha)
	{
		var textColor = guiText.material.color;
		guiText.material.color = new Color(textColor.r, textColor.g, textColor.b, alpha);
	}
}
