// Stand-in for the Unity engine: audio output, a device. Clips have a name and a length; a source
// plays for as long as its clip runs at its pitch, in real time (paused games still sound).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
		public float length;
		// Made by the host, in place of an imported sound file.
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public float pitch = 1;
		float playStart;
		bool playing;
		List<float> oneShotEnds = new List<float>();

		// The speakers: the host hears each sound that starts.
		public static event Action<AudioSource, AudioClip> started;

		static float Now { get { return Time.realtimeSinceStartup; } }
		float Run (AudioClip c) { return c == null ? 0 : c.length / Mathf.Max(Mathf.Abs(pitch), 0.01f); }

		public bool isPlaying {
			get {
				if (playing && (loop || Now < playStart + Run(clip))) return true;
				foreach (float end in oneShotEnds) if (Now < end) return true;
				return false;
			}
		}

		public void Play () {
			if (clip == null) return;
			playing = true;
			playStart = Now;
			if (started != null) started(this, clip);
		}
		public void Stop () { playing = false; oneShotEnds.Clear(); }
		public void PlayOneShot (AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot (AudioClip c, float volumeScale) {
			if (c == null) return;
			oneShotEnds.RemoveAll(end => end <= Now);
			oneShotEnds.Add(Now + Run(c));
			if (started != null) started(this, c);
		}
	}
}
