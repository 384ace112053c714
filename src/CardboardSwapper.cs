using UnityEngine;
using System.Collections;

/// <summary>
/// Used to enable VR headset and manage everything connected to it
/// </summary>
public class CardboardSwapper : MonoBehaviour
{
	public GameObject GVRViewer = null;
	public GameObject GVRReticle = null;
	public GameObject eventSystem = null;
	public FadeOutIn monoUI;
	public AnimationEnabler animator;

	public bool showReticle = false;
	public bool enableGazeInput = false;

	private bool VROn = false;
	private bool VRMode = false;
	public float startAnimDelay;

	/// <summary>
	/// Starts VR and change UI visibility
	/// </summary>
	public void FromMonoToVR()
	{
		// Each call flips the mode, so the same call both enters and leaves VR.
		VROn = !VROn;

		GVRViewer.GetComponent<GvrViewer>().VRModeEnabled = VROn;
		// The mono UI fades in only when VR is off.
		monoUI.RunFade(!VROn);

		// Only entering VR schedules the delayed button press; leaving VR cancels a pending one.
		if(VROn)
			StartCoroutine(DelayedStart());
		else
			StopAllCoroutines();
	}

	/// <summary>
	/// Switch ON/OFF VR MODE
	/// </summary>
	/// <param name="condition"></param>
	public void ActivateVRMode(bool condition)
	{
		if(showReticle)
			GVRReticle.SetActive(condition);
		
		if(condition)
		{
			GVRViewer.SetActive(true);
			GVRViewer.GetComponent<GvrViewer>().Start();
			GVRViewer.GetComponent<GvrViewer>().Awake();

			// Checks first, so repeated activation adds only one GazeInputModule.
			if(enableGazeInput && !eventSystem.GetComponent<GazeInputModule>())
				eventSystem.AddComponent<GazeInputModule>();

			VRMode = true;
			
		}
		else
		{
			if(enableGazeInput)
				Destroy(eventSystem.GetComponent<GazeInputModule>());

			DisableAllVR();
		}
	}

	/// <summary>
	/// Triggers events like clicking on items or back button
	/// </summary>
	void Update() 
	{	
		if(VROn)
		{
			//Back button
			if (GvrViewer.Instance.VRModeEnabled && GvrViewer.Instance.BackButtonPressed) 
			{
				// The back button leaves VR through the same toggle.
				FromMonoToVR();
			}

			//Trigger
			if (GvrViewer.Instance.VRModeEnabled && GvrViewer.Instance.Triggered) 
			{
				// Cancels a pending DelayedStart, so the timer does not fire animButtonPress(1) a
				// second time.
				StopAllCoroutines();
				animator.animButtonPress(1);
			}
		}
	}	

	/// <summary>
	/// Disables all VR components
	/// </summary>
	public void DisableAllVR()
	{
		// Tears down only after ActivateVRMode(true) has run. Later calls are ignored until VR is
		// activated again.
		if(!VRMode)
			return;
		
		Destroy(FindObjectOfType<StereoController>());
		Destroy(FindObjectOfType<GvrHead>());
		Destroy(FindObjectOfType<GvrPreRender>().gameObject);
		Destroy(FindObjectOfType<GvrPostRender>().gameObject);
		
		GvrEye[] eyes = FindObjectsOfType(typeof(GvrEye)) as GvrEye[];
		
		foreach (GvrEye eye in eyes)
		{
			Destroy (eye.gameObject);
		}

		FindObjectOfType<GvrViewer>().gameObject.SetActive(false);
		VRMode = false;
	}

	/// <summary>
	/// Delayed start, used for menu buttons transition
	/// </summary>
	/// <returns></returns>
	IEnumerator DelayedStart()
	{
		yield return new WaitForSeconds(startAnimDelay);
		animator.animButtonPress(1);
	}
}
