/*
 * Fades the mixer's exposed "volume" parameter over time. InitFadeOut drives it from 0 to -80
 * across fadeOutTime, and InitFadeIn drives it from -20 to 0 across fadeInTime. Update advances
 * the shared time counter each frame and resets it when a fade completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class MixAudioManager : MonoBehaviour 
{
	[SerializeField]
	private AudioMixer audioMixer;
	[SerializeField]
	private float fadeOutTime;
	[SerializeField]
	private float fadeInTime;

	private bool initFadeOut;
	private bool initFadeIn;
	private float time;


	private void Start ()
	{
		initFadeOut = false;
		initFadeIn = false;
		time = 0;
	}

	private void Update ()
	{
		if (initFadeOut) {
			time = time + Time.deltaTime;
			float volume = Mathf.Lerp (0f, -80, time / fadeOutTime);
			audioMixer.SetFloat ("volume", volume);
			// With fadeOutTime 2 s, volume is -40 after 1 s and the fade stops at 2 s.
			if (time / fadeOutTime >= 1f) {
				initFadeOut = false;
				time = 0;
			}
		}

		if (initFadeIn) {
			time = time + Time.deltaTime;
			float volume = Mathf.Lerp (-20, 0, time / fadeInTime);
			audioMixer.SetFloat ("volume", volume);
			if (time / fadeInTime >= 1f) {
				initFadeIn = false;
				time = 0;
			}
		}
	}

	public void InitFadeOut ()
	{
		Debug.Log ("Enter to AudioMixer");
		initFadeOut = true;
	}

	public void InitFadeIn ()
	{
		initFadeIn = true;
	}
}
