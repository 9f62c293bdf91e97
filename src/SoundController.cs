using UnityEngine;

/// <summary>
/// Plays the clips of its list by name on this object's AudioSource, which may also carry music.
/// </summary>
public class SoundController : MonoBehaviour {
	
	[SerializeField]
	private AudioClip[]			audioClips;
	
	private AudioSource audioSource{
		get {
			return gameObject.GetComponent<AudioSource>();
		}
	}
	
	public void Play(string clipName, float volume){
		foreach(AudioClip clip in audioClips){
			if(clip.name == clipName){
				audioSource.PlayOneShot(clip, volume);
				return;
			}
		}
	}
	
	public void MuteBgMusic(bool mute){
		audioSource.mute = mute;
	}
}
