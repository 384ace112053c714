// Stand-in for the VR headset SDK, a device: the viewer with what the headset reports (its back button and
// trigger, set by the caller for a frame), and the stereo rig that the viewer builds on the main camera.
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
	public static GvrViewer Instance { get; private set; }
	public bool VRModeEnabled;
	public bool BackButtonPressed;
	public bool Triggered;

	public void Awake()
	{
		Instance = this;
	}

	/// <summary>Builds the parts of the stereo rig that are missing; safe to call again.</summary>
	public void Start()
	{
		if (!FindObjectOfType<GvrPreRender>())
			new GameObject("PreRender", typeof(GvrPreRender));
		if (!FindObjectOfType<GvrPostRender>())
			new GameObject("PostRender", typeof(GvrPostRender));
		Camera main = Camera.main;
		if (!main)
			return;
		if (!main.GetComponent<StereoController>())
			main.gameObject.AddComponent<StereoController>();
		if (!main.GetComponent<GvrHead>())
			main.gameObject.AddComponent<GvrHead>();
		if (FindObjectsOfType(typeof(GvrEye)).Length > 0)
			return;
		foreach (string eye in new[] { "Left", "Right" })
			new GameObject(main.name + " " + eye, typeof(GvrEye)).transform.SetParent(main.transform, false);
	}
}

public class GvrHead : MonoBehaviour
{
}

public class StereoController : MonoBehaviour
{
}

public class GvrEye : MonoBehaviour
{
}

public class GvrPreRender : MonoBehaviour
{
}

public class GvrPostRender : MonoBehaviour
{
}

public class GazeInputModule : MonoBehaviour
{
}
