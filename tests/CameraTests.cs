using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class CameraTests : SceneTest
{
	static void Touches(params (float x, float y, float dx, float dy)[] touches) =>
		Input.touches = System.Array.ConvertAll(touches, t => new Touch { phase = TouchPhase.Moved, position = new Vector2(t.x, t.y), deltaPosition = new Vector2(t.dx, t.dy) });

	static T Orbit<T>(bool camera = true) where T : MonoBehaviour
	{
		GameObject go = Make("Orbit", typeof(T));
		if (camera)
			go.AddComponent<Camera>();
		go.transform.eulerAngles = new Vector3(20, 30, 0);
		dynamic orbit = go.GetComponent<T>();
		orbit.target = new GameObject("Target").transform;
		orbit.target.position = new Vector3(1, 2, 3);
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	static void AssertOrbit(Transform t, Transform target, float x, float y, float distance)
	{
		Assert.Equal(new Vector3(y, x, 0).ToString(), t.eulerAngles.ToString());
		Assert.Equal((target.position + Quaternion.Euler(y, x, 0) * new Vector3(0, 0, -distance)).ToString(), t.position.ToString());
	}

	[Fact]
	public void DragTurnsAndPinchZoomsAroundTarget()
	{
		CameraMoveTouchscreen c = Orbit<CameraMoveTouchscreen>();
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 30, 20, 20);
		Touches((0, 0, 10, 10));
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 11, 20);
		Touches((0, 0, 0, 100));
		Engine.Step(0.1f);
		Assert.Equal(10, c.y);
		Touches((100, 0, 10, 0), (380, 0, -10, 0));
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 10, 24);
		Touches((100, 0, 0, 0), (500, 0, 120, 0));
		Engine.Step(0.1f);
		Assert.Equal(10, c.distance);
	}

	[Fact]
	public void OrbitDoesNothingWithoutTargetOrCamera()
	{
		CameraMoveTouchscreen c = Orbit<CameraMoveTouchscreen>(camera: false);
		Touches((0, 0, 10, 10));
		Engine.Step(0.1f);
		Assert.Equal(30, c.x, 3);
		Assert.Equal(Vector3.zero, c.transform.position);
		c.gameObject.AddComponent<Camera>();
		c.target = null;
		Engine.Step(0.1f);
		Assert.Equal(30, c.x, 3);
	}

	[Fact]
	public void GizmosFollowShowGizmos()
	{
		CameraMoveTouchscreen c = Orbit<CameraMoveTouchscreen>();
		Gizmos.drawn.Clear();
		c.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.Empty(Gizmos.drawn);
		c.showGizmos = CameraMoveTouchscreen.GizmoOption.distanceGizmos;
		c.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.Equal(new[] { "WireSphere (1.00, 2.00, 3.00) 10", "WireSphere (1.00, 2.00, 3.00) 40", "WireSphere (1.00, 2.00, 3.00) 20" },
			Gizmos.drawn.ConvertAll(d => d.Substring(0, d.IndexOf(" RGBA"))));
		Gizmos.drawn.Clear();
		c.showGizmos = CameraMoveTouchscreen.GizmoOption.angleGizmos;
		c.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.Equal(4, Gizmos.drawn.Count);
		Assert.StartsWith("Line", Gizmos.drawn[0]);
	}

	[Fact]
	public void StabilizedOrbitTurnsWithoutSmoothingAndResetsYawPast360()
	{
		CameraMoveTouchscreenStabilize c = Orbit<CameraMoveTouchscreenStabilize>();
		Touches((0, 0, 10, -20));
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 38, 20);
		Touches((100, 0, 10, 0), (380, 0, -10, 0));
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 38, 24);
		Touches((0, 0, 400, 0));
		Engine.Step(0.1f);
		Assert.Equal(0, c.x);

		Input.touches = new Touch[0];
		c.transform.position = Vector3.one;
		Engine.Step(0.1f);
		Assert.Equal(Vector3.one, c.transform.position);
	}

	[Fact]
	public void SmoothOrbitGlidesAfterReleaseAndIgnoresTouchWhileDisabled()
	{
		CameraMoveTouchscreenStabilize c = Orbit<CameraMoveTouchscreenStabilize>();
		c.smooth = true;
		Touches((0, 0, 10, 0));
		Engine.Step(0.1f);
		Assert.Equal(39, c.x, 3);
		c.DisableTouch(true);
		Touches((0, 0, -100, 0));
		Engine.Step(0.1f);
		Assert.Equal(39 + 9 * 0.5f, c.x, 3);
		Input.touches = new Touch[0];
		Engine.Step(0.1f);
		Assert.Equal(39 + 9 * 0.75f, c.x, 3);
	}

	[Fact]
	public void CameraOnTurnsOnTheViewAndControls()
	{
		GameObject go = Make("Orbit", typeof(Camera), typeof(CameraMoveTouchscreen), typeof(CameraOn));
		go.GetComponent<Camera>().enabled = go.GetComponent<CameraMoveTouchscreen>().enabled = false;
		CameraOn on = go.GetComponent<CameraOn>();
		on.animationStart = new GameObject("Intro");
		on.orbitButton = new GameObject("Button", typeof(Animator), typeof(MaterialUI.EZAnim));
		on.topMenuBar = new GameObject("Menu", typeof(Animator), typeof(MaterialUI.EZAnim));
		on.turnOn();
		Assert.True(go.GetComponent<Camera>().enabled && !on.animationStart.activeSelf);
		Assert.True(on.orbitButton.GetComponent<Animator>().GetBool("show") && on.topMenuBar.GetComponent<Animator>().GetBool("show"));
		Assert.False(go.GetComponent<CameraMoveTouchscreen>().enabled);
		on.controlsOn();
		Assert.True(go.GetComponent<CameraMoveTouchscreen>().enabled);
	}

	[Fact]
	public void CameraCheckerFollowsTheMainCamera()
	{
		Camera walk = new GameObject("Walk").AddComponent<Camera>();
		Camera orbit = new GameObject("Orbit").AddComponent<Camera>();
		CameraChecker checker = new GameObject("Checker").AddComponent<CameraChecker>();
		Engine.Step(0.1f);
		Assert.Same(walk.transform, checker.currentCameraTransform);
		walk.enabled = false;
		Engine.Step(0.1f);
		Assert.Same(orbit.transform, checker.currentCameraTransform);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	[InlineData(false, false)]
	public void LayerCullingSetsAllFourCameras(bool shorter, bool disable)
	{
		GameObject go = Make("Culling", typeof(layerCulling));
		layerCulling l = go.GetComponent<layerCulling>();
		Camera[] cams = { l.walkCam = new GameObject().AddComponent<Camera>(), l.orbitCam = new GameObject().AddComponent<Camera>(),
			l.animStartCam = new GameObject().AddComponent<Camera>(), l.animWalkCam = new GameObject().AddComponent<Camera>() };
		(l.enableShorterCulling, l.disableCulling, l.layerNumber, l.layerDistance) = (shorter, disable, new[] { 3, 9 }, new[] { 50, 120 });
		go.SetActive(true);
		Engine.Step(0.1f);
		foreach (Camera cam in cams)
		{
			Assert.Equal(shorter ? 170 : 0, cam.layerCullDistances[3] + cam.layerCullDistances[9] + cam.layerCullDistances[0]);
			Assert.Equal(!disable, cam.useOcclusionCulling);
		}
	}

	[Fact]
	public void FPSLimiterSetsTheFrameRate()
	{
		FPSLimiter limiter = new GameObject("Limiter").AddComponent<FPSLimiter>();
		Engine.Step(0.1f);
		Assert.Equal((0, 60), (QualitySettings.vSyncCount, Application.targetFrameRate));
		limiter.FPS = 30;
		Engine.Step(0.1f);
		Assert.Equal(30, Application.targetFrameRate);
	}

	static FOVChanger Zone(FOVChanger.ColliderOption change)
	{
		GameObject go = Make("Zone", typeof(FOVChanger));
		FOVChanger f = go.GetComponent<FOVChanger>();
		f.change = change;
		f.duration = 1;
		f.cameraSource = new GameObject("FPS", typeof(Camera)).GetComponent<Camera>();
		f.FPSController = f.cameraSource.gameObject.AddComponent<FirstPersonController>();
		f.animEvents = new GameObject("Events").AddComponent<AnimationEvents>();
		f.animEvents.audioMaster = new UnityEngine.Audio.AudioMixer();
		go.SetActive(true);
		Engine.Step(0.1f);
		return f;
	}

	[Fact]
	public void FieldOfViewBlendsInAndOut()
	{
		FOVChanger f = Zone(FOVChanger.ColliderOption.fieldOfView);
		f.gameObject.SendMessage("OnTriggerEnter", new Collider());
		Steps(5);
		Assert.Equal(72.5f, f.cameraSource.fieldOfView, 3);
		f.gameObject.SendMessage("OnTriggerExit", new Collider());
		Steps(5);
		Assert.Equal(66.25f, f.cameraSource.fieldOfView, 3);
		Steps(6);
		Assert.Equal(60, f.cameraSource.fieldOfView);
	}

	[Fact]
	public void WalkSpeedBlendsInAndOut()
	{
		FOVChanger f = Zone(FOVChanger.ColliderOption.walkSpeed);
		f.gameObject.SendMessage("OnTriggerEnter", new Collider());
		Steps(5);
		Assert.Equal(1.5f, f.FPSController.m_deltaWalkSpeed, 3);
		f.gameObject.SendMessage("OnTriggerExit", new Collider());
		Steps(11);
		Assert.Equal(2, f.FPSController.m_deltaWalkSpeed);
	}

	[Fact]
	public void OutsideSoundsFadeOnEntryAndExit()
	{
		FOVChanger f = Zone(FOVChanger.ColliderOption.outsideSounds);
		f.gameObject.SendMessage("OnTriggerEnter", new Collider());
		Steps(25);
		Assert.True(f.animEvents.audioMaster.GetFloat("outdoorVol", out float volume) && volume == -80);
		f.gameObject.SendMessage("OnTriggerExit", new Collider());
		Steps(25);
		Assert.True(f.animEvents.audioMaster.GetFloat("outdoorVol", out volume) && volume == 0);
	}

	[Fact]
	public void SetFOVHoldsEntriesOffForOneSecond()
	{
		FOVChanger f = Zone(FOVChanger.ColliderOption.fieldOfView);
		f.SetFOV("indoor", false, 0);
		Assert.Equal(85, f.cameraSource.fieldOfView);
		f.SetFOV("outdoor", true, 40);
		Assert.Equal(40, f.cameraSource.fieldOfView);
		f.gameObject.SendMessage("OnTriggerEnter", new Collider());
		Steps(5);
		Assert.Equal(40, f.cameraSource.fieldOfView);
		Steps(6);
		f.SetFOV("outdoor", false, 0);
		Assert.Equal(60, f.cameraSource.fieldOfView);
		Steps(11);
		f.gameObject.SendMessage("OnTriggerEnter", new Collider());
		Steps(11);
		Assert.Equal(85, f.cameraSource.fieldOfView);
	}
}
