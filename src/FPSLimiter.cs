using UnityEngine;

/// <summary>
/// Controlls FPS. Can be used to reduce dropped FPS by user.
/// </summary>
public class FPSLimiter : MonoBehaviour
{
	public int FPS = 60;

	void Start()
	{
        // targetFrameRate is ignored while vSync is on, so vSync is turned off first.
        QualitySettings.vSyncCount = 0;
	}

	void Update()
	{
		// Checked every frame, so FPS can be changed at runtime.
		if (FPS != Application.targetFrameRate) {
			Application.targetFrameRate = FPS;
		}
	}
		
}
