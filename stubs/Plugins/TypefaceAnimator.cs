// Stand-in for the TypefaceAnimator text-animation plug-in: called members only. Renders nothing; Play()
// runs the animation's progress from 0 to 1 over `duration` seconds of game time.
using UnityEngine;

public class TypefaceAnimator : MonoBehaviour {
	/// <summary>Length of one run of the animation, in seconds (scene data).</summary>
	public float duration = 1f;

	float elapsed;

	/// <summary>True from Play() until the run ends.</summary>
	public bool isPlaying { get; private set; }

	/// <summary>How far the current run has gone, 0 to 1.</summary>
	public float progress { get; private set; }

	/// <summary>Starts the animation from the beginning.</summary>
	public void Play() {
		elapsed = 0f;
		progress = 0f;
		isPlaying = true;
	}

	void Update() {
		if (!isPlaying) return;
		elapsed += Time.deltaTime;
		progress = duration <= 0f ? 1f : Mathf.Min(1f, elapsed / duration);
		if (progress >= 1f) isPlaying = false;
	}
}
