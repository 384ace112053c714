/*
 * Tests for a VR mode switcher. Activation builds the viewer, reticle, one gaze input module and
 * the camera rig components, and deactivation removes them. Entering VR fades the mono UI out and
 * starts camera animation 1 after startAnimDelay. The viewer's back button leaves VR and restores
 * the UI alpha. A viewer trigger starts the animation at once and cancels the delayed start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VrTests : SceneTest
{
	static CardboardSwapper Swapper()
	{
		new GameObject("Main", typeof(Camera));
		GameObject go = Make("Swapper", typeof(CardboardSwapper));
		CardboardSwapper s = go.GetComponent<CardboardSwapper>();
		(s.GVRViewer, s.GVRReticle, s.eventSystem) = (Make("Viewer", typeof(GvrViewer)), Make("Reticle"), new GameObject("Events"));
		s.monoUI = new GameObject("UI", typeof(FadeOutIn)).GetComponent<FadeOutIn>();
		// With a zero fade duration, the UI alpha reaches its final value within a step.
		s.monoUI.fadeDuration = 0;
		// Two cameras make index 1 valid and let the tests check that camera 0 is hidden.
		s.animator = Player(2);
		(s.startAnimDelay, s.showReticle, s.enableGazeInput) = (1, true, true);
		go.SetActive(true);
		return s;
	}

	/// <summary>
	/// True when camera 1 is the current animation, is playing with its Animator enabled and its
	/// object active, and camera 0 is inactive.
	/// </summary>
	static bool Playing(CardboardSwapper s) => s.animator._inAnimationMode && s.animator.currentCameraAnimation == 1 && s.animator.animatedCameras[1]._animationIsPlaying
		&& s.animator.compAnimator[1].enabled && s.animator.animatedCameras[1].gameObject.activeSelf && !s.animator.animatedCameras[0].gameObject.activeSelf;

	[Fact]
	public void ActivatingBuildsTheRigOnceAndDeactivatingTearsItDown()
	{
		CardboardSwapper s = Swapper();
		s.DisableAllVR();
		s.ActivateVRMode(true);
		// The repeated call checks that activation adds no second rig or input module.
		s.ActivateVRMode(true);
		Assert.True(s.GVRViewer.activeSelf && s.GVRReticle.activeSelf && GvrViewer.Instance == s.GVRViewer.GetComponent<GvrViewer>());
		Assert.Single(s.eventSystem.GetComponentsInChildren<GazeInputModule>());
		// Sums the instances of all five rig component types.
		int Rig() => System.Array.ConvertAll(new[] { typeof(StereoController), typeof(GvrHead), typeof(GvrPreRender), typeof(GvrPostRender), typeof(GvrEye) }, t => Object.FindObjectsOfType(t).Length).Sum();
		Assert.Equal(6, Rig());

		s.ActivateVRMode(false);
		// One step lets the deferred Destroy calls take effect before counting.
		Engine.Step(0.1f);
		Assert.False(s.GVRViewer.activeSelf || s.GVRReticle.activeSelf || s.eventSystem.GetComponent<GazeInputModule>());
		Assert.Equal(0, Rig());
	}

	[Fact]
	public void EnteringVRStartsAnimationOneAfterTheDelayAndBackLeaves()
	{
		CardboardSwapper s = Swapper();
		s.ActivateVRMode(true);
		s.FromMonoToVR();
		// With startAnimDelay 1, half a second is too early for the animation, and the next half
		// second reaches the delay.
		Engine.Step(0.5f);
		Assert.True(GvrViewer.Instance.VRModeEnabled && !s.animator._inAnimationMode);
		Assert.Equal(0, s.monoUI.GetComponent<CanvasGroup>().alpha);
		Engine.Step(0.5f);
		Assert.True(Playing(s));
		GvrViewer.Instance.BackButtonPressed = true;
		Engine.Step(0.1f);
		Assert.False(GvrViewer.Instance.VRModeEnabled);
		Assert.Equal(1, s.monoUI.GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void TriggerStartsAnimationOneAtOnceAndCancelsTheDelayedStart()
	{
		CardboardSwapper s = Swapper();
		s.ActivateVRMode(true);
		s.FromMonoToVR();
		// The trigger is held for one step, then released.
		GvrViewer.Instance.Triggered = true;
		Engine.Step(0.1f);
		GvrViewer.Instance.Triggered = false;
		Assert.True(Playing(s));
		s.animator.reloadAnim(1);
		// Fifteen steps of 0.1 give 1.5 seconds, past the one-second delay, yet camera 1 stays
		// stopped, so the delayed start was cancelled.
		Steps(15);
		Assert.False(s.animator.animatedCameras[1]._animationIsPlaying || s.animator.compAnimator[1].enabled);
	}
}
