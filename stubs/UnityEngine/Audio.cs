// Stand-in for the Unity engine's audio (AudioSource; UnityEngine.Audio: AudioMixer, AudioMixerGroup):
// plain state holders, nothing is heard. A source plays for its clip's length in game time.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine.Audio {

	/// <summary>A mixer: it keeps the values set on its parameters.</summary>
	public class AudioMixer : Object {
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		/// <summary>Sets an exposed parameter; the stand-in treats every name as exposed.</summary>
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
	}

	public class AudioMixerGroup : Object { }
}

namespace UnityEngine {

	/// <summary>
	/// A source that plays nothing: after Play it is playing for its clip's length of game time unless it
	/// loops. Audio ignores Time.timeScale, as in Unity, so the clock is Time.unscaledTime. Disabling the
	/// source stops it.
	/// </summary>
	public class AudioSource : Behaviour {
		sealed class Run { public bool playing; public float startTime; }
		RunState<Run> run;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		Run State { get { return run.For(this); } }
		static float Now { get { return Time.unscaledTime; } }

		public bool isPlaying {
			get {
				Run s = State;
				return s.playing && (loop || clip != null && Now - s.startTime < clip.length);
			}
		}

		/// <summary>Plays the clip from its start; without a clip nothing plays.</summary>
		public void Play() {
			if (clip == null) return;
			Run s = State;
			s.playing = true;
			s.startTime = Now;
		}
		public void Stop() { State.playing = false; }

		void OnDisable() { Stop(); }
	}
}
