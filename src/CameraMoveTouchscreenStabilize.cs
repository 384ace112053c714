/*
 * Orbits the camera around a target from one-finger drags and two-finger pinches, with an optional
 * coasting mode. With smooth off, touch deltas change x, y and distance directly. With smooth on,
 * touches set velocities that are added every frame and shrink after each write. The transform is
 * rebuilt from x, y and distance only in frames where one of them changed since the last write.
 * DisableTouch sets the flag that makes Update ignore new touch movement.
 */
using UnityEngine;

/// <summary>
/// Orbit camera with touch rotation, pinch-to-zoom and optional smoothing. Touch input can be disabled externally.
/// </summary>
[AddComponentMenu("Jalvetro Mobile/Orbit Camera")]
[ExecuteInEditMode]
public class CameraMoveTouchscreenStabilize : MonoBehaviour
{
	// ----------------------------------------------------------------------------
	// Settings
	// ----------------------------------------------------------------------------

	[Header("Target")]	
	public Transform target;
	[Range(0.0f, 100.0f)]
	public float distance = 20;
	[Header("Start position")]
	[Range(-360f, 360f)]
	public float x = 0.0f;
	[Range(-90f, 90f)]
	public float y = 0.0f;
	
	[Header("Vertical Limits")]
	[Range(0.0f, 90.0f)]
	public int yMinLimit = 10;
	[Range(0.0f, 90.0f)]
	public int yMaxLimit = 80;

	[Header("Distance Limits")]
	[Range(0.0f, 100.0f)]
	public float minDistance = 10f;
	[Range(0.0f, 100.0f)]
	public float maxDistance = 40f;

	[Header("Speed Values")]
	public float xSpeed = 45.0f;
	public float ySpeed = 45.0f;
	public float pinchSpeed = 10.0f;

	//Smooth controll
	[Header("Smooth")]
	public bool smooth = false;
	/// <summary>
	/// These are per-frame increments in smooth mode. The latest touch sets them, they are added to
	/// x, y and distance each frame, and they shrink after each transform write.
	/// </summary>
	private float velocityX = 0.0f;
	private float velocityY = 0.0f;
	float velocityDist;

	/// <summary>
	/// These hold the values from the last transform write. They start at zero, so the first frame
	/// writes unless x, y and distance are all zero.
	/// </summary>
	float xLast;
	float yLast;
	float distLast;

	/// <summary>
	/// This is the decay rate: each written frame moves the velocities Time.deltaTime * smoothTime
	/// of the way to zero.
	/// </summary>
	public float smoothTime = 5.0f;
	/// <summary>
	/// While true, touches no longer move the camera, but in smooth mode the existing velocities
	/// still coast out.
	/// </summary>
	public bool disableOnGui = false;

	// ----------------------------------------------------------------------------
	// Internal methods
	// ----------------------------------------------------------------------------

	/// <summary>
	/// Limiter for X and Y axis
	/// </summary>
	/// <param name="angle"></param>
	/// <param name="min"></param>
	/// <param name="max"></param>
	/// <returns></returns>
	private static float ClampAngle(float angle, float min, float max)
	{
		// Wraps by at most one turn, then clamps. Distance also goes through here and passes the
		// wrap unchanged between -360 and 360.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	
	// ----------------------------------------------------------------------------
	// Unity methods
	// ----------------------------------------------------------------------------

	/// <summary>
	/// Start of script. Reads the initial camera angles
	/// </summary>
	private void Start()
	{
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}

	/// <summary>
	/// Rotate camera, pinch-to-zoom function and drag
	/// </summary>
	private void Update()
	{

		// Without a target, the whole update is skipped.
		if (target) 
		{
			// Smooth control, create smooth move
			if (smooth) 
			{
				// Main movement
				if(Input.touchCount == 1)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Moved && !disableOnGui)
					{
						var touch = Input.GetTouch (0);

						// The velocity is replaced rather than accumulated, so a new drag
						// overrides the coasting speed: a 10-pixel move at xSpeed 45 sets 9
						// degrees per frame.
						velocityX = touch.deltaPosition.x * xSpeed * 0.02f;
						velocityY = touch.deltaPosition.y * ySpeed * 0.02f;
					}
				}

				// Applied every frame even without touches, which is what makes the camera coast.
				x += velocityX;
				y -= velocityY;
				
				y = ClampAngle(y, yMinLimit, yMaxLimit);

				// Zoom with pinch gesture
				if(Input.touchCount == 2)
				{
					if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved)
					{
						if(!disableOnGui)
						{
							var touchZero = Input.GetTouch (0);
							var touchOne = Input.GetTouch (1);
							
							var touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
							var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
							
							var prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
							var touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
							
							var deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
							
							// Uses the same formula as the direct mode: fingers closing by 100
							// pixels with pinchSpeed 10 give 20 units per frame outward.
							velocityDist = deltaMagnitudeDiff * pinchSpeed * 0.02f;
						}
					}
				}
				
				distance += velocityDist;
				distance = ClampAngle(distance, minDistance, maxDistance);
				
				
			}

			else
			{
				// Main movement
				
				if(Input.touchCount == 1)
				{
					if (Input.GetTouch (0).phase == TouchPhase.Moved && !disableOnGui)
					{
						var touch = Input.GetTouch (0);
						x += touch.deltaPosition.x * xSpeed * 0.02f;
						y -= touch.deltaPosition.y * ySpeed * 0.02f;
						
						// In direct mode only pitch is clamped here. Yaw is wrapped later, inside
						// the write block.
						y = ClampAngle(y, yMinLimit, yMaxLimit);
					}
				}
				
				// Zoom with pinch gesture
				
				if(Input.touchCount == 2)
				{
					if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved)
					{
						if(!disableOnGui)
						{
							var touchZero = Input.GetTouch (0);
							var touchOne = Input.GetTouch (1);
							
							var touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
							var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
							
							var prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
							var touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
							
							var deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
							
							distance += deltaMagnitudeDiff * pinchSpeed * 0.02f;
							distance = ClampAngle(distance, minDistance, maxDistance);
						}
					}
				}
			}

			//prepare camera
			if (x != xLast || y != yLast || distance != distLast) 
			{
				// Yaw outside -360 to 360 wraps by one turn, so 370 becomes 10.
				if (x != Mathf.Clamp(x, -360, 360))
					x = ClampAngle(x, -360, 360);
				
				// Rotating (0, 0, -distance) puts the camera distance units behind the target
				// along its facing.
				var rotation = Quaternion.Euler (y, x, 0);
				var position = new Vector3 (0.0f, 0.0f, -distance);
				var portCamPosition = rotation * position + target.position;
				
				transform.rotation = rotation;
				transform.position = portCamPosition;

				// Decay only runs inside this changed-values block, so velocities stop shrinking
				// in frames where x, y and distance stay the same.
				if (smooth) 
				{
					// Mathf.Lerp clamps its factor to 1. At 60 frames per second with smoothTime 5
					// the factor is about 0.083, so velocity loses about 8% per frame, and a
					// factor of 1 or more zeroes it at once.
					velocityX = Mathf.Lerp (velocityX, 0, Time.deltaTime * smoothTime);
					velocityY = Mathf.Lerp (velocityY, 0, Time.deltaTime * smoothTime);
					velocityDist = Mathf.Lerp (velocityDist, 0, Time.deltaTime * smoothTime);
				}

				// Recorded after the write so that later frames can skip unchanged values.
				xLast = x;
				yLast = y;
				distLast = distance;
			}
		}
	}

	/// <summary>
	/// Disable Touch input controlls
	/// </summary>
	/// <param name="disabled"></param>
	public void DisableTouch(bool disabled)
	{
		// Both input branches of Update read this flag from the next frame on.
		disableOnGui = disabled;
	}
}
