using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class AnimationEventTests : SceneTest
{
	[Fact]
	public void DestroyThisDeactivatesTargetAfterDelayAndRemovesItself()
	{
		GameObject go = Make("Box", typeof(DestroyObject));
		DestroyObject d = go.GetComponent<DestroyObject>();
		d.target = Make("Target");
		d.target.SetActive(true);
		d.delay = 0.3f;
		d.destroyScriptOnStart = true;
		go.SetActive(true);
		d.DestroyThis();
		Steps(2);
		Assert.True(d.target.activeSelf);
		Steps(1);
		Assert.False(d.target.activeSelf);
		Assert.True(go.activeSelf);
		Assert.True(d == null);
	}

	[Fact]
	public void DestroyOnStartDeactivatesItsOwnObject()
	{
		GameObject go = Make("Box", typeof(DestroyObject));
		go.GetComponent<DestroyObject>().destroyOnStart = true;
		go.SetActive(true);
		Steps(2);
		Assert.False(go.activeSelf);
		Assert.NotNull(go.GetComponent<DestroyObject>());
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
		d.KillAnimator();
		Engine.Step(0);
		Assert.Null(go.GetComponent<Animator>());
		Assert.True(d == null && go);

		GameObject other = Make("Other", typeof(DestroyObject));
		other.GetComponent<DestroyObject>().Kill();
		Assert.True(other);
		Engine.Step(0);
		Assert.False(other);
	}

	[Fact]
	public void ShowLayerSetsLayersAndOverlays()
	{
		AnimationEvents e = new GameObject("Events").AddComponent<AnimationEvents>();
		e.warstwy = new[] { new GameObject("0"), new GameObject("1"), new GameObject("2") };
		e.nakladkiPietro = new GameObject("Floor");
		e.nakladkiParter = new GameObject("Ground");
		string Shown() => string.Concat(e.warstwy[0].activeSelf ? "0" : "", e.warstwy[1].activeSelf ? "1" : "", e.warstwy[2].activeSelf ? "2" : "",
			e.nakladkiPietro.activeSelf ? "F" : "", e.nakladkiParter.activeSelf ? "G" : "");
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
	public void AudioStateFadesOutdoorVolumeAndEndsExactly()
	{
		GameObject go = Make("Events", typeof(AnimationEvents));
		AnimationEvents e = go.GetComponent<AnimationEvents>();
		e.audioMaster = new AudioMixer();
		e.duration = 2;
		go.SetActive(true);
		float Volume() => e.audioMaster.GetFloat("outdoorVol", out float v) ? v : float.NaN;

		e.audioState("disable");
		Steps(10);
		Assert.Equal(-40, Volume(), 3);
		Steps(11);
		Assert.Equal(-80, Volume());
		e.audioState("enable");
		Steps(5);
		Assert.Equal(-60, Volume(), 3);
		Steps(20);
		Assert.Equal(0, Volume());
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
		Assert.Equal((1f, 1f, 85f, "indoor"), (e.FPSController.m_WalkSpeed, e.FPSController.m_deltaWalkSpeed, e.FPSCamera.fieldOfView, e.FOVScript.location));
		e.FPSFovChange("exit");
		Assert.Equal((2f, 2f, 60f, "outdoor"), (e.FPSController.m_WalkSpeed, e.FPSController.m_deltaWalkSpeed, e.FPSCamera.fieldOfView, e.FOVScript.location));
	}

	[Fact]
	public void AnimReloadEndsTheCameraAnimation()
	{
		AnimationEnabler manager = new GameObject("Player", typeof(AnimationEnabler)).GetComponent<AnimationEnabler>();
		GameObject cam = new GameObject("Camera", typeof(Animator), typeof(AnimationEvents));
		AnimationEvents e = cam.GetComponent<AnimationEvents>();
		e.playerManager = manager;
		manager.animatedCameras = new[] { e };
		manager.compAnimator = new[] { cam.GetComponent<Animator>() };
		manager.animButtonPress(0);
		Assert.True(e._animationIsPlaying);
		e.animReload();
		Assert.False(e._animationIsPlaying || cam.GetComponent<Animator>().enabled);
	}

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
		Assert.Equal(0, a.skipButton.GetComponent<CanvasGroup>().alpha);
	}
}
