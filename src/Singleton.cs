using UnityEngine;

/// <summary>
/// Instance is the live T in the scene, or else a new GameObject with a T on it, kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T current;

	public static T Instance {
		get {
			if (current == null) {
				current = FindObjectOfType<T> ();
			}
			if (current == null) {
				GameObject holder = new GameObject (typeof(T).Name);
				DontDestroyOnLoad (holder);
				current = holder.AddComponent<T> ();
			}
			return current;
		}
	}
}
