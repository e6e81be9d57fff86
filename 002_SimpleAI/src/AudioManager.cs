/*
 * Plays music and sound effects through one static instance, set in Awake and cleared on destroy.
 * Music plays on musicSource at the volume it had at Awake, and only while isMusic is on. Sound
 * effects play only while isSoundFX is on, at a volume set by distance from the scene's
 * AudioListener. Looping sources are remembered with their volume, so turning effects off and on
 * can stop and replay them. Stop can also fade a source out over time before stopping it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	#region public variables
	
	public static AudioManager instance;
	
	public bool	isMusic;
	public bool isSoundFX;
	
	// doppler effect
	public float dopplerLevel;
	
	// attenuation
	public float minDistance;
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
	
	private Dictionary<AudioSource, float> sourcesPlaying;
	
	private float originalMusicVolume;
	#endregion
	
	void OnDestroy(){
		if (instance == this)
			instance = null;
	}
	
	public void Awake(){
		// The latest Awake wins if several managers exist; OnDestroy clears the reference only
		// while it still points at this one.
		instance = this;
		sourcesPlaying = new Dictionary<AudioSource, float>();
		AudioListener listener = (AudioListener)FindObjectOfType(typeof(AudioListener));
		if (listener)
			audioListener = listener.transform;
		if (musicSource)
			originalMusicVolume = musicSource.volume;
	}
	
	#region public methods
	
	public void PlayMusic()
	{
		// Without ingameMusic, the clip already on musicSource is kept.
		if (ingameMusic)
			musicSource.clip = ingameMusic;
		musicSource.loop = true;
		musicSource.volume = originalMusicVolume;
		// The source is configured even while music is off, so TurnOnMusic can start it later.
		if (isMusic)
			musicSource.Play();
		if (environmentSound)
			Play(selfSource, environmentSound, true, true);
	}
	
	public	void	PlayVictory(bool victory)
	{
		musicSource.Stop();
		musicSource.clip = victory ? victoryMusic : defeatMusic;
		musicSource.loop = false;
		musicSource.volume = originalMusicVolume;
		if (isMusic)
			musicSource.Play();
	}
	
	public void StopMusic()
	{
		musicSource.Stop();
	}

	public void Play(AudioSource source, bool isLoop, bool ignoreDistance)
	{
		if (!isSoundFX || source == null || source.clip == null)
			return;
		//Full volume within minDistance, fading out toward maxDistance from the listener
		float volume = 1;
		if (!ignoreDistance && audioListener)
			volume = 1 - Mathf.Clamp01((Vector3.Distance(source.transform.position, audioListener.position) - minDistance) / (maxDistance - minDistance));
		source.dopplerLevel = dopplerLevel;
		source.loop = isLoop;
		source.volume = volume;
		source.Play();
		if (isLoop)
			sourcesPlaying[source] = volume;
	}
	
	public void Play (AudioClip clip)
	{
		if (isSoundFX && clip)
			selfSource.PlayOneShot(clip);
	}
	
	public void Play (AudioSource source, bool ignoreDistance)
	{
		Play(source, false, ignoreDistance);
	}
	
	public void Play (AudioSource source)
	{
		Play(source, false, false);
	}
	
	public void Play (AudioSource source, AudioClip clip, bool isLoop)
	{
		Play(source, clip, isLoop, false);
	}
	
	public void Play (AudioSource source, AudioClip clip, bool isLoop, bool ignoreDistance)
	{
		source.clip = clip;
		Play(source, isLoop, ignoreDistance);
	}
	
	public	void	SetVolume(AudioSource source, float volume)
	{
		source.volume = volume;
		// Keeps the remembered volume of a tracked looping source in step with the new one.
		if (sourcesPlaying.ContainsKey(source))
			sourcesPlaying[source] = volume;
	}
	
	private void StopForceClear(AudioSource source)
	{
		sourcesPlaying.Remove(source);
		source.Stop();
		source.clip = null;
	}

	public void Stop (AudioSource source, bool clearClip)
	{
		Stop(source, clearClip, false);
	}
	
	public void Stop (AudioSource source, bool clearClip, bool fade)
	{
		Stop(source, clearClip, fade, 1);
	}
	
	public struct FadeStruct
	{
		public AudioSource source; 
		public float volume;       // volume to fade to
		public bool clearClip;
	}
	
	public void Stop (AudioSource source, bool clearClip, bool fade, float fadeTime)
	{
		if (source == null)
			return;
		// The source is untracked at once, so LoopSounds will not restart a source that is
		// stopping or fading.
		sourcesPlaying.Remove(source);
		FadeStruct info = new FadeStruct { source = source, volume = 0, clearClip = clearClip };
		// With no fade requested, or a source that is not playing, the source stops at once. It is
		// left at volume 0, and the next Play sets the volume again.
		if (!fade || !source.isPlaying)
		{
			StopFade(info);
			return;
		}
		float startVolume = source.volume;
		System.Collections.IEnumerator Fade()
		{
			// The fade is linear over fadeTime seconds of frame time, then the source stops as
			// above. A fadeTime of 1 from volume 0.8 reaches 0.4 after half a second; a fadeTime
			// of 0 stops at once.
			for (float t = 0; t < fadeTime; t += Time.deltaTime)
			{
				source.volume = Mathf.Lerp(startVolume, info.volume, t / fadeTime);
				yield return null;
			}
			StopFade(info);
		}
		StartCoroutine(Fade());
	}
	
	private void StopFade(FadeStruct info)
	{
		info.source.volume = info.volume;
		if (info.clearClip)
			StopForceClear(info.source);
		else
			info.source.Stop();
	}
	
	public void FadeOutSource(AudioSource source)
	{
		Stop(source, false, true);
	}
	
	public void LoopSounds(bool turnOn)
	{
		foreach (KeyValuePair<AudioSource, float> playing in sourcesPlaying)
		{
			// Destroyed sources compare equal to null and are skipped, but they stay in the
			// dictionary.
			if (playing.Key == null)
				continue;
			if (turnOn)
			{
				playing.Key.volume = playing.Value;
				playing.Key.Play();
			}
			else
				playing.Key.Stop();
		}
	}
	
	public	void	TurnOnSoundFX()
	{
		isSoundFX = true;
		LoopSounds(true);
	}
	
	public	void	TurnOffSoundFX()
	{
		// Loops are stopped before the flag is cleared, and they stay tracked so TurnOnSoundFX can
		// replay them.
		LoopSounds(false);
		isSoundFX = false;
	}
	
	public	void	TurnOnMusic()
	{
		isMusic = true;
		musicSource.volume = originalMusicVolume;
		// Unlike PlayMusic, this plays whatever clip musicSource holds, such as the victory or
		// defeat clip.
		musicSource.Play();
	}
	
	public	void	TurnOffMusic()
	{
		isMusic = false;
		musicSource.Stop();
	}
	
	#endregion
}
