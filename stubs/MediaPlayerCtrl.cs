// Stand-in for the MediaPlayerCtrl video player plug-in (the device's player): nothing is decoded.
// A loaded address is READY on the next frame; while PLAYING the position moves on with the frames
// up to the duration, a setting as a real file would carry it.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

	[SerializeField] private int duration = 120000;

	private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
	private bool loading;
	private float position;
	private Texture2D videoTexture;

	// The address the last Load was given.
	public string Address { get; private set; }

	private void Update ()
	{
		if (loading) {
			loading = false;
			state = MEDIAPLAYER_STATE.READY;
		} else if (state == MEDIAPLAYER_STATE.PLAYING) {
			position = System.Math.Min (duration, position + Time.deltaTime * 1000f);
			if (position >= duration) {
				state = MEDIAPLAYER_STATE.END;
			}
		}
	}

	public void Load (string address)
	{
		Address = address;
		state = MEDIAPLAYER_STATE.NOT_READY;
		position = 0;
		loading = true;
	}

	public void Play () { state = MEDIAPLAYER_STATE.PLAYING; }

	public void Pause () { state = MEDIAPLAYER_STATE.PAUSED; }

	public void Stop () { state = MEDIAPLAYER_STATE.STOPPED; }

	public void SeekTo (int milliseconds) { position = milliseconds; }

	public int GetSeekPosition () { return (int)position; }

	public int GetDuration () { return duration; }

	public MEDIAPLAYER_STATE GetCurrentState () { return state; }

	// A readable texture holding a blank white frame.
	public Texture2D GetVideoTexture ()
	{
		if (videoTexture == null) {
			videoTexture = new Texture2D (16, 9);
			Color[] white = new Color[16 * 9];
			for (int i = 0; i < white.Length; i++) {
				white [i] = Color.white;
			}
			videoTexture.SetPixels (white);
		}
		return videoTexture;
	}
}
