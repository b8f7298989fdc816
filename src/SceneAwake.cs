using UnityEngine;

/// <summary>
/// Stop loading when the scene awakes
/// </summary>
public class SceneAwake : MonoBehaviour {
	void Awake()
	{
		// Stop loading
		if ( UIModalManager.Instance != null ) {
			UIModalManager.Instance.StopLoading();
		}
	}
}
