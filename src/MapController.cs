/*
 * Pans a camera across a map with a one-finger or mouse drag, clamped to a rectangle and damped as
 * the camera moves toward ZoomMaxLimit. On a press, Update records the pointer and this object's
 * position. On each held frame, LeftMouseDrag moves the camera from that start by the world-space
 * drag offset.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	[SerializeField]
	private float LimitRight;
	[SerializeField]
	private float LimitLeft;
	[SerializeField]
	private float LimitTop;
	[SerializeField]
	private float LimitDown;
	[SerializeField]
	private float ZoomMinLimit;
	[SerializeField]
	private float ZoomMaxLimit;
	[SerializeField]
	private Camera CameraRef;
	[SerializeField]
	private float Speed;
	[SerializeField]
	private float ZoomPower;

	private Vector3 TouchPosition = Vector3.zero;
	private Vector3 CurrentPosition = Vector3.zero;
	private Vector3 CameraPosition = Vector3.zero;
	/// <summary>
	/// Goes false once two touches are seen and stays false until every finger lifts, so releasing
	/// one finger of a pinch does not start a drag.
	/// </summary>
	private bool HasPinchFinished = true;

	private void Start ()
	{
	}

	private void Update ()
	{
		if(Input.touchCount <=0)
		{
			HasPinchFinished = true;
		}
		if(Input.touchCount >= 2)
		{
			HasPinchFinished = false;
		}
		if(HasPinchFinished)
		{
			if (Input.GetMouseButtonDown (0) && 
				Input.touchCount < 2) { 
				TouchPosition = Input.mousePosition;
				CameraPosition = this.transform.position;
			} 
			if (Input.GetMouseButton (0) && 
				Input.touchCount < 2) {
				CurrentPosition = Input.mousePosition;
				LeftMouseDrag ();
			}
		}
	}

	private void OnDestroy ()
	{
		
	}

	private void OnEnable ()
	{
		// The camera returns to a fixed start each time this object is enabled.
		CameraRef.transform.position = new Vector3 (0, 1, 10);
	}

	private void LeftMouseDrag ()
	{
		// Both screen points get the same depth so ScreenToWorldPoint maps them onto one plane.
		CurrentPosition.z = TouchPosition.z = CameraPosition.z;
			
		Vector3 distance = CameraRef.ScreenToWorldPoint (CurrentPosition) - CameraRef.ScreenToWorldPoint (TouchPosition);
		// The offset is negated so the map follows the finger: dragging right moves the camera
		// left.
		distance *= -1;
			
			
		distance *= Speed;
			
		// Maps camera z into 0..1 between the zoom limits; with min 2, max 12 and z 7 this gives
		// 0.5. Mathf.Lerp clamps values outside that range.
		float maxZ = ZoomMaxLimit - ZoomMinLimit;
		float zoomFactor = (CameraRef.transform.position.z - ZoomMinLimit) / maxZ;
			
		// The drag factor falls from 1 to 0.1 as zoom goes from min to max; at zoomFactor = 0.5 it is
		// 0.55.
		zoomFactor = Mathf.Lerp (1, 0.1f, zoomFactor);
			
		distance *= zoomFactor;

		Vector3 desPos = CameraPosition + distance;
			
		// Each axis is clamped on its own, and z keeps the camera's current value.
		if (desPos.x < LimitLeft) {
			desPos.x = LimitLeft;
		}
		if (desPos.x > LimitRight) {
			desPos.x = LimitRight;
		}
		if (desPos.y > LimitTop) {
			desPos.y = LimitTop;
		}
		if (desPos.y < LimitDown) {
			desPos.y = LimitDown;
		}
			
			
		CameraRef.transform.position = new Vector3 (desPos.x, 
			                              desPos.y, 
			                              CameraRef.transform.position.z);
	}
}
