using UnityEngine;

/// <summary>
/// シングルトンの基底クラス
/// The one instance of T in the scenes, found on first use (null while there is none).
/// Reached both as Singleton&lt;T&gt;.Instance and, through a subclass, as T.Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
