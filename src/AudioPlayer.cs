/*
 * Plays sound clips either through the attached AudioSource or as one-shot clips at this object's
 * position, and every play method checks the enable flag set through CanPlay. PlayDelay also
 * throttles playback, so a new clip starts only after the previous throttled clip's length has
 * passed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/Audio Player")]

public class AudioPlayer : MonoBehaviour {
	
	private bool enable_playing;
	private float sound_rate;

	public AudioPlayer () {
		enable_playing = true;
	}
	
	/// <summary>
	/// The source is muted only here, so later CanPlay calls change which plays are allowed but not
	/// the source's mute state.
	/// </summary>
	public virtual void Awake () {
		GetComponent<AudioSource>().mute = !enable_playing;
	}

	public virtual IEnumerator PlayDelay (AudioClip clipToPlay) {
		float sound_delay = clipToPlay.length;
		GetComponent<AudioSource>().volume = 0.8f;
		// sound_rate holds the game time at which the last throttled clip ends, and a call made
		// before then plays nothing.
		if(enable_playing && Time.time > sound_rate) { 
			sound_rate = sound_delay + Time.time;
			AudioSource.PlayClipAtPoint(clipToPlay,transform.position);
			// The wait only delays the end of the coroutine; sound_rate is what keeps clips from
			// overlapping.
			yield return new WaitForSeconds(sound_delay); 
		}
	}
	
	public virtual void PlayHere (AudioClip clipToPlay) {
		if (enable_playing) {
			GetComponent<AudioSource>().volume = 0.8f;
			AudioSource.PlayClipAtPoint(clipToPlay, transform.position);
		}
	}
	
	public virtual void PlayAmbiante (AudioClip clipToPlay, float volume) {
		if(enable_playing) {
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = clipToPlay;
			GetComponent<AudioSource>().Play();
		}
	}

	public virtual void CanPlay (bool state) {
		enable_playing = state;
	}
}
