using UnityEngine;

/// <summary>
/// Player manager that runs the camera fly-through animations
/// </summary>
public class AnimationEnabler : MonoBehaviour
{
	public AnimationEvents[] animatedCameras;
	public Animator[] compAnimator;
	public int currentCameraAnimation;
	public bool _inAnimationMode;

	/// <summary>
	/// Starts camera animation number: its camera is the only animated one left active
	/// </summary>
	public void animButtonPress(int number)
	{
		_inAnimationMode = true;
		currentCameraAnimation = number;

		for (int i = 0; i < animatedCameras.Length; i++)
			animatedCameras[i].gameObject.SetActive(i == number);

		compAnimator[number].enabled = true;
		animatedCameras[number]._animationIsPlaying = true;
	}

	/// <summary>
	/// Called from the last event of the clip: the animation is no longer playing
	/// </summary>
	public void reloadAnim(int number)
	{
		animatedCameras[number]._animationIsPlaying = false;
		compAnimator[number].enabled = false;
	}
}
