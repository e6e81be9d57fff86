using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	#region public variables
	
	/// <summary>
	/// A static slot shared by every AudioManager. After its object is destroyed the reference
	/// remains, and Unity's == null reports true for it.
	/// </summary>
	public static AudioManager instance;
	
	public bool	isMusic;
	public bool isSoundFX;
	
	// doppler effect
	public float dopplerLevel;
	
	// attenuation
	public float minDistance;
	/// <summary>
	/// Attenuation range for 3D sources: full volume within minDistance, fading out toward
	/// maxDistance.
	/// </summary>
	public float maxDistance;
	
	public	AudioClip		ingameMusic;
	public	AudioClip		environmentSound;
	public	AudioClip		victoryMusic;
	public	AudioClip		defeatMusic;
	
	
	public AudioSource selfSource;
	public AudioSource musicSource; //can be a child
	#endregion
	
	#region private variables
	private Transform audioListener;
	
	/// <summary>
	/// Keyed by source, so each source appears at most once. Dictionary.Add throws on a repeated
	/// key, while the indexer overwrites it.
	/// </summary>
	private Dictionary<AudioSource, float> sourcesPlaying;
	
	private float originalMusicVolume;
	#endregion
	
	void OnDestroy(){
	}
	
	/// <summary>
	/// Public, so besides Unity's own call, other code can run it again.
	/// </summary>
	public void Awake(){
	}
	
	#region public methods
	
	public void PlayMusic()
	{
	}
	
	public	void	PlayVictory(bool victory)
	{
	}
	
	public void StopMusic()
	{
	}

	/// <summary>
	/// The overloads below differ in the clip, isLoop and ignoreDistance arguments they pass.
	/// </summary>
	public void Play(AudioSource source, bool isLoop, bool ignoreDistance)
	{
	}
	
	public void Play (AudioClip clip)
	{
	}
	
	public void Play (AudioSource source, bool ignoreDistance)
	{
	}
	
	public void Play (AudioSource source)
	{
	}
	
	public void Play (AudioSource source, AudioClip clip, bool isLoop)
	{
	}
	
	public void Play (AudioSource source, AudioClip clip, bool isLoop, bool ignoreDistance)
	{
	}
	
	public	void	SetVolume(AudioSource source, float volume)
	{
	}
	
	private void StopForceClear(AudioSource source)
	{
	}

	public void Stop (AudioSource source, bool clearClip)
	{
	}
	
	public void Stop (AudioSource source, bool clearClip, bool fade)
	{
	}
	
	/// <summary>
	/// A struct, so each fade request carries its own copy of these values.
	/// </summary>
	public struct FadeStruct
	{
		public AudioSource source; 
		public float volume;       // volume to fade to
		public bool clearClip;
	}
	
	/// <summary>
	/// The Stop overloads add parameters in order: clearClip, then fade, then fadeTime.
	/// </summary>
	public void Stop (AudioSource source, bool clearClip, bool fade, float fadeTime)
	{
	}
	
	private void StopFade(FadeStruct info)
	{
	}
	
	public void FadeOutSource(AudioSource source)
	{
	}
	
	public void LoopSounds(bool turnOn)
	{
	}
	
	public	void	TurnOnSoundFX()
	{
	}
	
	public	void	TurnOffSoundFX()
	{
	}
	
	public	void	TurnOnMusic()
	{
	}
	
	public	void	TurnOffMusic()
	{
	}
	
	#endregion
}
