/*
 * Tests the components that animations call back into: DestroyObject's delayed deactivation,
 * respawn and removal, AnimationEvents' layer switching, walking field of view and reload, and
 * AnimationStartEvents' hand-over to the orbit view. Each test sets public fields directly, drives
 * time with Engine.Step or Steps, and reads active flags, animator values and whether components
 * still exist. A destroyed object or component still compares true until the next Engine.Step, so
 * several asserts check the same thing before and after a step.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class AnimationEventTests : SceneTest
{
	/// <summary>
	/// With a 0.3-second delay, the target is still active after Steps(3) and goes inactive on the
	/// next 0.1-second step. With destroyScriptOnStart set, the asserts expect the DestroyObject
	/// component to be gone while its own object stays active. With no target, DestroyThis
	/// deactivates the component's own object and leaves the component in place.
	/// </summary>
	[Fact]
	public void DestroyThisDeactivatesTargetOrItselfAfterDelay()
	{
		GameObject go = Make("Box", typeof(DestroyObject));
		DestroyObject d = go.GetComponent<DestroyObject>();
		(d.target, d.delay, d.destroyScriptOnStart, d.destroyOnStart) = (new GameObject("Target"), 0.3f, true, true);
		go.SetActive(true);
		Steps(3);
		Assert.True(d.target.activeSelf);
		Engine.Step(0.1f);
		Assert.False(d.target.activeSelf);
		Assert.True(go.activeSelf && d == null);

		DestroyObject own = new GameObject("Own").AddComponent<DestroyObject>();
		own.DestroyThis();
		Engine.Step(0.1f);
		Assert.True(!own.gameObject.activeSelf && own);
	}

	[Fact]
	public void RespawnKillAndAnimatorCalls()
	{
		GameObject go = Make("Box", typeof(Animator), typeof(DestroyObject));
		DestroyObject d = go.GetComponent<DestroyObject>();
		d.RespawnSelectionBox();
		Assert.True(go.activeSelf && go.GetComponent<Animator>().GetBool("show"));
		d.DisableAnimator();
		Assert.False(go.GetComponent<Animator>().enabled);
		// The Animator and the DestroyObject component both disappear only after the zero-length
		// Engine.Step(0); they still exist directly after the call.
		d.KillAnimator();
		Engine.Step(0);
		Assert.Null(go.GetComponent<Animator>());
		Assert.True(d == null && go);

		GameObject other = Make("Other", typeof(DestroyObject));
		// Kill removes the whole object, but directly after the call it still compares true.
		other.GetComponent<DestroyObject>().Kill();
		Assert.True(other);
		Engine.Step(0);
		Assert.False(other);
	}

	[Fact]
	public void ShowLayerSetsLayersAndOverlays()
	{
		AnimationEvents e = new GameObject("Events").AddComponent<AnimationEvents>();
		GameObject[] all = { new GameObject("0"), new GameObject("1"), new GameObject("2"), new GameObject("F"), new GameObject("G") };
		(e.warstwy, e.nakladkiPietro, e.nakladkiParter) = (all[..3], all[3], all[4]);
		// Gives the names of the active objects in array order. ShowLayer(0) shows layers 0 to 2
		// and neither overlay, 1 drops layer 0 and adds F, and 2 leaves layer 2 with G. 7 hides
		// all five.
		string Shown() => string.Concat(System.Array.ConvertAll(all, o => o.activeSelf ? o.name : ""));
		e.ShowLayer(0);
		Assert.Equal("012", Shown());
		e.ShowLayer(1);
		Assert.Equal("12F", Shown());
		e.ShowLayer(2);
		Assert.Equal("2G", Shown());
		e.ShowLayer(7);
		Assert.Equal("", Shown());
	}

	[Fact]
	public void FPSFovChangeSetsIndoorOrOutdoorValues()
	{
		GameObject go = Make("Events", typeof(AnimationEvents), typeof(Camera), typeof(FirstPersonController), typeof(Collider), typeof(FOVChanger));
		AnimationEvents e = go.GetComponent<AnimationEvents>();
		e.FPSCamera = go.GetComponent<Camera>();
		e.FPSController = go.GetComponent<FirstPersonController>();
		e.FOVScript = go.GetComponent<FOVChanger>();
		e.FOVScript.startFOV = 60;
		e.FPSFovChange("enter");
		// "enter" halves both walk speeds from 2 to 1 and sets 85 degrees. "exit" restores 2 and
		// the 60 set as startFOV.
		Assert.Equal((1f, 1f, 85f, "indoor"), (e.FPSController.m_WalkSpeed, e.FPSController.m_deltaWalkSpeed, e.FPSCamera.fieldOfView, e.FOVScript.location));
		e.FPSFovChange("exit");
		Assert.Equal((2f, 2f, 60f, "outdoor"), (e.FPSController.m_WalkSpeed, e.FPSController.m_deltaWalkSpeed, e.FPSCamera.fieldOfView, e.FOVScript.location));
	}

	[Fact]
	public void AnimReloadEndsTheCameraAnimation()
	{
		AnimationEnabler manager = Player(1);
		AnimationEvents e = manager.animatedCameras[0];
		manager.animButtonPress(0);
		Assert.True(e._animationIsPlaying);
		e.animReload();
		Assert.False(e._animationIsPlaying || manager.compAnimator[0].enabled);
	}

	/// <summary>
	/// The intro object still exists right after cameraTurnOn and is gone after one 0.25-second
	/// step. The skip button's alpha is checked at 0.5 after that step and at 0 after the next one.
	/// </summary>
	[Fact]
	public void CameraTurnOnStartsTheOrbitAndFadesTheSkipButton()
	{
		GameObject intro = Make("Intro", typeof(AnimationStartEvents));
		AnimationStartEvents a = intro.GetComponent<AnimationStartEvents>();
		a.orbitControler = Make("Orbit");
		a.topMenuBar = new GameObject("Menu").AddComponent<Animator>();
		a.skipButton = new GameObject("Skip", typeof(FadeOutIn));
		a.skipButton.GetComponent<FadeOutIn>().fadeDelay = 3;
		intro.SetActive(true);

		a.cameraTurnOn();
		Assert.True(a.orbitControler.activeSelf && a.topMenuBar.GetBool("show") && intro);
		Engine.Step(0.25f);
		Assert.False(intro);
		Assert.Equal(0.5f, a.skipButton.GetComponent<CanvasGroup>().alpha, 3);
		Engine.Step(0.25f);
		Assert.Equal(0, a.skipButton.GetComponent<CanvasGroup>().alpha, 3);
	}
}
