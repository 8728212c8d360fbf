/*
 * Loops the drumroll from Start, then the music once endDrumroll is called, both at the volume
 * read from DataAdapter.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	public static float volume = 1f;
	public AudioClip drumroll;
	public AudioClip music;
	
	void Start() {
		volume = DataAdapter.getSensoryVolumeLevel();
		play(drumroll);
	}
	
	public void endDrumroll() {
		play(music);
	}
	
	private void play(AudioClip clip) {
		audio.Stop();
		audio.clip = clip;
		audio.loop = true;
		audio.volume = volume;
		audio.Play();
	}
}
