// Stand-in for the Unity engine's audio (AudioSource; UnityEngine.Audio: AudioMixer, AudioMixerGroup):
// plain state holders, nothing is heard. A source plays for its clip's length in game time.
using System;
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
	/// A source that plays nothing: after Play it is playing for its clip's length (over |pitch|) of
	/// game time unless it loops; PlayOneShot counts as playing too. Audio ignores Time.timeScale, as in
	/// Unity, so the clock is Time.unscaledTime. Disabling the source stops it.
	/// </summary>
	public class AudioSource : Behaviour {
		sealed class Run { public bool playing; public bool paused; public float startTime; public float pausedAt; public float oneShotEnd = float.NegativeInfinity; }
		RunState<Run> run;
		float volumeValue = 1f;

		public AudioClip clip { get; set; }
		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp(value, 0f, 1f); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		Run State { get { return run.For(this); } }
		static float Now { get { return Time.unscaledTime; } }
		float Duration(AudioClip c) { return c == null ? 0f : (pitch == 0f ? float.PositiveInfinity : c.length / Math.Abs(pitch)); }

		public bool isPlaying {
			get {
				Run s = State;
				bool main = s.playing && !s.paused && (loop || Now - s.startTime < Duration(clip));
				return main || Now < s.oneShotEnd;
			}
		}

		/// <summary>Plays the clip from its start; without a clip nothing plays.</summary>
		public void Play() {
			if (clip == null) return;
			Run s = State;
			s.playing = true;
			s.paused = false;
			s.startTime = Now;
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip == null) return;
			Run s = State;
			s.oneShotEnd = Math.Max(s.oneShotEnd, Now + Duration(clip));
		}
		public void Stop() {
			Run s = State;
			s.playing = false;
			s.paused = false;
			s.oneShotEnd = float.NegativeInfinity;
		}
		/// <summary>Holds the clip where it is; Play starts it again from the beginning.</summary>
		public void Pause() {
			Run s = State;
			if (!s.playing || s.paused) return;
			s.paused = true;
			s.pausedAt = Now;
		}

		void OnDisable() { Stop(); }
	}
}
