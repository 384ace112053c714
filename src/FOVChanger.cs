using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;
using MaterialUI;

/// <summary>
/// Script used for interactions. Changes FOV, walk speed and outside sounds
/// </summary>
[RequireComponent (typeof (Collider))]
[ExecuteInEditMode]
public class FOVChanger : MonoBehaviour
{
	/// <summary>
	/// Each collider applies only the one effect chosen in change.
	/// </summary>
	public enum ColliderOption {fieldOfView, walkSpeed, minimapLocation, outsideSounds};
	public enum ColliderFloor {groundFloor, attic};

	[Tooltip("Choose what will be changed if player hits the collider")]
	public ColliderOption change;

	[Tooltip("Field of view po wejściu do collidera")]
	[Range(1, 179)]
	public float targetFOV = 85;
	public float duration = 0.7f;

	[Header("Modify FPS Camera field of view value")]
	public Camera cameraSource;
	[HideInInspector]
	public float startFOV;
	[HideInInspector]
	public float deltaFOV;
	private bool _entered = false;

	private float _startTime;
	private bool disableFOVChanges =false;

	[Header("Modify FPS Controller speed")]
	public FirstPersonController FPSController;
	[HideInInspector]
	public float deltaSpeed;

	private bool _enteredWalk = false;
	private float _startTimeWalk;
	
	[HideInInspector]
	public string location = "outdoor";
	[HideInInspector]
	public string locationWalk = "outdoor";
	public float insideSpeed = 1;
	public float outsideSpeed = 2;

	[Header("Modify minimap location")]
	public GameObject minimapHideable;
	public ColliderFloor floor;
	public SelectionBoxConfig selectionbox;
	public FOVChanger otherCollider;

	[Header("Outside Sounds")]
	public AnimationEvents animEvents;

	void Start()
	{
		// The camera's field of view at start becomes the outdoor value that exiting returns to.
		if(cameraSource)
			startFOV = cameraSource.fieldOfView;
	}

	/// <summary>
	/// Updates camera fov and player speed
	/// </summary>
	void Update()
	{
		if(_entered)
			ChangeFOV();
		
		if(_enteredWalk)
			WalkSpeed();
	}

	/// <summary>
	/// Triggeres effects when player enters into the collider
	/// </summary>
	/// <param name="col"></param>
	void OnTriggerEnter(Collider col)
	{
		if(change == ColliderOption.fieldOfView && !disableFOVChanges)
		{
			// Starts the blend from the current field of view, so crossing back mid-transition
			// continues from where it is instead of jumping.
			deltaFOV = cameraSource.fieldOfView;
			location = "indoor";
			_entered = true;
			_startTime = Time.time;
		}
		
		if(change == ColliderOption.walkSpeed)
		{
			deltaSpeed = FPSController.m_deltaWalkSpeed;
			locationWalk = "indoor";
			_enteredWalk = true;
			_startTimeWalk = Time.time;
			FPSController.m_deltaWalkSpeed = insideSpeed;
		}

		if(change == ColliderOption.outsideSounds)
		{
			animEvents.audioState("disable");
		}
		
	}

	/// <summary>
	/// Triggeres effects when player exits the collider
	/// </summary>
	/// <param name="col"></param>
	void OnTriggerExit(Collider col)
	{
		if(change == ColliderOption.fieldOfView && !disableFOVChanges)
		{
			deltaFOV = cameraSource.fieldOfView;
			location = "outdoor";
			_entered = true;
			_startTime = Time.time;
		}
		
		if(change == ColliderOption.walkSpeed)
		{
			deltaSpeed = FPSController.m_deltaWalkSpeed;
			locationWalk = "outdoor";
			_enteredWalk = true;
			_startTimeWalk = Time.time;
			FPSController.m_deltaWalkSpeed = outsideSpeed;
		}

		if(change == ColliderOption.outsideSounds)
		{
			animEvents.audioState("enable");
		}
	}

	/// <summary>
	/// Changes FOV
	/// </summary>
	void ChangeFOV()
	{
		float t = Time.time - _startTime;
		// Fraction of duration elapsed. Lerp clamps at 1, so with duration 0.7 the blend is
		// halfway after 0.35 s.
		float perc = t / duration;

		// location must be exactly "indoor" or "outdoor". Any other value leaves the field of view
		// unchanged.
		if(location == "indoor")
			cameraSource.fieldOfView = Mathf.Lerp(deltaFOV, targetFOV, perc);
		
		if(location == "outdoor")
			cameraSource.fieldOfView = Mathf.Lerp(deltaFOV, startFOV, perc);

		if(perc >= 1.0f)
			_entered = false;

	}

	/// <summary>
	/// Changes walk speed
	/// </summary>
	void WalkSpeed()
	{
		float t = Time.time - _startTimeWalk;
		// Shares duration with the field-of-view blend.
		float perc = t / duration;
		
		if(locationWalk == "indoor")
			FPSController.m_deltaWalkSpeed = Mathf.Lerp(deltaSpeed, insideSpeed, perc);
		
		if(locationWalk == "outdoor")
			FPSController.m_deltaWalkSpeed = Mathf.Lerp(deltaSpeed, outsideSpeed, perc);

		if(perc >= 1.0f)
			_enteredWalk = false;
		
	}

	/// <summary>
	/// Modify FOV for shower that lock FOV change interactions
	/// </summary>
	/// <param name="pointLocation"></param>
	/// <param name="customFOV"></param>
	/// <param name="customFOVValue"></param>
	public void SetFOV(string pointLocation, bool customFOV, float customFOVValue)
	{
		// Blocks enter and exit blends for one second, so they do not immediately override the
		// value set here.
		disableFOVChanges = true;

		if(customFOV)
		{
			cameraSource.fieldOfView = customFOVValue;
		}
		else
		{
			// Without a custom value, only "indoor" or "outdoor" changes the field of view.
			if(pointLocation == "indoor")
				cameraSource.fieldOfView = targetFOV;
			
			if(pointLocation == "outdoor")
				cameraSource.fieldOfView = startFOV;
		}

		// Started by name, so renaming WaitToEnableFOV breaks this without a compile error. Each
		// call replaces the running timer, so the block lasts one second from the latest call.
		StopCoroutine("WaitToEnableFOV");
		StartCoroutine("WaitToEnableFOV");

		location = pointLocation;
	}

	/// <summary>
	/// FOV delay after interaction
	/// </summary>
	/// <returns></returns>
	IEnumerator WaitToEnableFOV()
	{
		yield return new WaitForSeconds(1.0f);
		disableFOVChanges = false;
	}
}
