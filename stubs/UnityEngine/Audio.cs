// A stand-in of the Unity engine: nothing is heard; every clip played is kept in AudioSource.played.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {}

	public class AudioSource : Component {
		public static readonly List<(AudioClip clip, float volume)> played = new List<(AudioClip clip, float volume)>();
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			played.Add((clip, volume));
		}

		public void Stop() {
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			played.Add((clip, volume));
		}
	}
}
