/*
 * Orbits the camera around a target from touch input: a one-finger drag changes the yaw x and
 * pitch y, and a two-finger pinch changes the orbit distance. Each Update turns x, y and distance
 * into a rotation and a position around the target. The Inspector fields are therefore the whole
 * state, and the transform is rebuilt from them while a target and a Camera are present. At play
 * time Start replaces the Inspector start angles with the current rotation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraMoveTouchscreen : MonoBehaviour
{
	// ----------------------------------------------------------------------------
	// Settings
	// ----------------------------------------------------------------------------

	public enum GizmoOption {none, distanceGizmos, angleGizmos}

	[Header("Target and initial distance")]	
	public Transform target;
	[Range(0.0f, 100.0f)]
	public float distance = 20;
	[Header("Start position")]
	[Range(-180f, 180f)]
	public float x = 0.0f;
	[Range(-180f, 180f)]
	public float y = 0.0f;

	[Header("Speed Values")]
	public float xSpeed = 45.0f;
	public float ySpeed = 45.0f;
	public float pinchSpeed = 10.0f;

	[Range(0.0f, 90.0f)]
	[Header("Limitations")]
	public int yMinLimit = 10;
	[Range(0.0f, 90.0f)]
	public int yMaxLimit = 80;
	[Range(0.0f, 100.0f)]
	public float minDistance = 10f;
	[Range(0.0f, 100.0f)]
	public float maxDistance = 40f;

	/// <summary>
	/// Holds the last single-finger move and is only read in the frame that assigns it.
	/// </summary>
	private Touch touch;

	[Header("Editor Settings")]
	public GizmoOption showGizmos;
	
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
		// Wraps by at most one turn before clamping, so -400 becomes -40 but -800 becomes -440.
		// The same helper limits distance, and values from 0 to 100 pass the wrap unchanged.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}

	// ----------------------------------------------------------------------------
	// Unity methods
	// ----------------------------------------------------------------------------

	private void OnDrawGizmosSelected()
	{
	// Draws only while the object is selected and an option is chosen. Both options read
	// target.position.
	if (showGizmos == GizmoOption.none)
			return;

	if (showGizmos == GizmoOption.distanceGizmos)
		{
			// The grey spheres mark the zoom limits and the green one marks the current orbit
			// radius.
			Gizmos.color = Color.grey;
			Gizmos.DrawWireSphere (target.position, minDistance);

			Gizmos.color = Color.grey;
			Gizmos.DrawWireSphere (target.position, maxDistance);
 
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere (target.position, distance);
		}

		if (showGizmos == GizmoOption.angleGizmos)
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(target.position, transform.position);

			Quaternion yMinLimitOrbit = Quaternion.AngleAxis (yMinLimit, -target.right);
			Quaternion yMaxLimitOrbit = Quaternion.AngleAxis (yMaxLimit, -target.right);
			Vector3 positionSum = target.position + transform.position;
			Vector3 verticalPart = new Vector3 (0, positionSum.y, 0);

			Gizmos.color = Color.red;
			Gizmos.DrawLine(target.position, yMinLimitOrbit * verticalPart * distance);
			Gizmos.DrawLine(target.position, yMaxLimitOrbit * verticalPart * distance);

			Gizmos.color = Color.grey;
			Gizmos.DrawWireSphere (target.position, distance);
		}
	}

	/// <summary>
	/// Start of script. Can check for Rigidbody
	/// </summary>
	private void Start()
	{
		// eulerAngles reports angles in 0 to 360, so a camera pitched 30 degrees downward gives y
		// = 30.
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Make the rigid body not change rotation
		if(GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
	
	/// <summary>
	/// Rotate camera, pinch-to-zoom function and drag
	/// </summary>
	private void Update()
	{
		// Without a target or a Camera on this object, the transform is left untouched.
		if(target && GetComponent<Camera>())
		{
			// Main movement
			
			if(Input.touchCount == 1)
			{
				if (Input.GetTouch (0).phase == TouchPhase.Moved)
				{
					touch = Input.GetTouch (0);
					
					// Drag pixels become degrees: a 10-pixel move with xSpeed 45 adds 10 * 45 *
					// 0.02 = 9 degrees of yaw. Because of the minus, an upward drag lowers the
					// pitch.
					x += touch.deltaPosition.x * xSpeed * 0.02f;
					y -= touch.deltaPosition.y * ySpeed * 0.02f;
					
					// Only pitch is limited here, and yaw can grow without bound.
					y = ClampAngle(y, yMinLimit, yMaxLimit);
				}
			}
			
			// Zoom with pinch gesture
			
			if(Input.touchCount == 2)
			{
				if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved)
				{
					var touchZero = Input.GetTouch (0);
					var touchOne = Input.GetTouch (1);
					
					// Subtracting deltaPosition recovers where each finger was in the previous
					// frame.
					var touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
					var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
					
					var prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
					var touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
					
					// This is positive when the fingers close. Going from 300 to 200 pixels apart
					// gives 100, and with pinchSpeed 10 the distance grows by 20, so pinching in
					// moves the camera away.
					var deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

					distance += deltaMagnitudeDiff * pinchSpeed * 0.02f;
					distance = ClampAngle(distance, minDistance, maxDistance);
				}
			}

			var rotation = Quaternion.Euler(y, x, 0);
	        var position = new Vector3(0.0f, 0.0f, -distance);
	        // Rotating (0, 0, -distance) puts the camera distance units behind the target along
	        // its facing.
	        var portCamPosition = rotation * position + target.position;
	        
	        transform.rotation = rotation;
	        transform.position = portCamPosition;
		}
	}
}
