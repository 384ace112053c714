/*
 * Drives the orbit cameras with simulated touches and fixed steps, and checks camera switching,
 * layer culling, frame-rate limits and field-of-view zones. Orbit builds either orbit type at
 * pitch 20 and yaw 30 around a target at (1, 2, 3). AssertOrbit compares rotation and position
 * through their two-decimal string forms, so tiny float differences do not fail. Zone wires a
 * one-second FOVChanger to a camera, a walking controller and a mixer for the blend tests.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class CameraTests : SceneTest
{
	static T Orbit<T>(bool camera = true) where T : MonoBehaviour
	{
		GameObject go = Make("Orbit", typeof(T));
		if (camera)
			go.AddComponent<Camera>();
		go.transform.eulerAngles = new Vector3(20, 30, 0);
		// dynamic lets the same lines set target on either orbit type without a shared base type.
		dynamic orbit = go.GetComponent<T>();
		orbit.target = new GameObject("Target").transform;
		orbit.target.position = new Vector3(1, 2, 3);
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// x is yaw and y is pitch, so the expected Euler angles are (y, x, 0). The expected position
	/// is distance back along the rotated forward axis from the target.
	/// </summary>
	static void AssertOrbit(Transform t, Transform target, float x, float y, float distance)
	{
		Assert.Equal(new Vector3(y, x, 0).ToString(), t.eulerAngles.ToString());
		Assert.Equal((target.position + Quaternion.Euler(y, x, 0) * new Vector3(0, 0, -distance)).ToString(), t.position.ToString());
	}

	/// <summary>
	/// A drag of (10, 10) turns yaw by +9 and pitch by -9, from 30/20 to 39/11. A 100-pixel drag
	/// would go past the pitch floor and stops at 10. Fingers closing by 20 pixels raise the
	/// distance from 20 to 24. Spreading them clamps it down to 10.
	/// </summary>
	[Fact]
	public void DragTurnsAndPinchZoomsAroundTarget()
	{
		CameraMoveTouchscreen c = Orbit<CameraMoveTouchscreen>();
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 30, 20, 20);
		Touch(TouchPhase.Moved, 0, 0, 10, 10);
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 11, 20);
		Touch(TouchPhase.Moved, 0, 0, 0, 100);
		Engine.Step(0.1f);
		Assert.Equal(10, c.y);
		Touch(TouchPhase.Moved, 100, 0, 10, 0, 380, 0, -10, 0);
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 10, 24);
		Touch(TouchPhase.Moved, 100, 0, 0, 0, 500, 0, 120, 0);
		Engine.Step(0.1f);
		Assert.Equal(10, c.distance);
	}

	/// <summary>
	/// Without a Camera, or with target cleared, yaw stays at its start of 30 and the transform
	/// stays at the origin.
	/// </summary>
	[Fact]
	public void OrbitDoesNothingWithoutTargetOrCamera()
	{
		CameraMoveTouchscreen c = Orbit<CameraMoveTouchscreen>(camera: false);
		Touch(TouchPhase.Moved, 0, 0, 10, 10);
		Engine.Step(0.1f);
		Assert.Equal(30, c.x, 3);
		Assert.Equal(Vector3.zero, c.transform.position);
		c.gameObject.AddComponent<Camera>();
		c.target = null;
		Engine.Step(0.1f);
		Assert.Equal(30, c.x, 3);
	}

	[Theory]
	[InlineData(CameraMoveTouchscreen.GizmoOption.none, "")]
	[InlineData(CameraMoveTouchscreen.GizmoOption.distanceGizmos, "WireSphere WireSphere WireSphere")]
	[InlineData(CameraMoveTouchscreen.GizmoOption.angleGizmos, "Line Line Line WireSphere")]
	public void GizmosFollowShowGizmos(CameraMoveTouchscreen.GizmoOption option, string shapes)
	{
		CameraMoveTouchscreen c = Orbit<CameraMoveTouchscreen>();
		c.showGizmos = option;
		Gizmos.drawn.Clear();
		Send(c, "OnDrawGizmosSelected");
		// Only the first word of each drawn entry is compared: three spheres for distance gizmos,
		// and three lines plus one sphere for angle gizmos.
		Assert.Equal(shapes, string.Join(" ", Gizmos.drawn.ConvertAll(d => d.Split(' ')[0])));
	}

	/// <summary>
	/// A drag of (10, -20) gives yaw 39 and pitch 20 + 18 = 38. A 400-pixel drag adds 360 degrees,
	/// so yaw wraps back to 39. With no touches, the transform is not rewritten, so a position set
	/// by hand stays.
	/// </summary>
	[Fact]
	public void StabilizedOrbitTurnsWithoutSmoothingAndWrapsYawPast360()
	{
		CameraMoveTouchscreenStabilize c = Orbit<CameraMoveTouchscreenStabilize>();
		Touch(TouchPhase.Moved, 0, 0, 10, -20);
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 38, 20);
		Touch(TouchPhase.Moved, 100, 0, 10, 0, 380, 0, -10, 0);
		Engine.Step(0.1f);
		AssertOrbit(c.transform, c.target, 39, 38, 24);
		Touch(TouchPhase.Moved, 0, 0, 400, 0);
		Engine.Step(0.1f);
		Assert.Equal(39, c.x);

		Input.touches = new Touch[0];
		c.transform.position = Vector3.one;
		Engine.Step(0.1f);
		Assert.Equal(Vector3.one, c.transform.position);
	}

	/// <summary>
	/// After DisableTouch(true), the -100 drag is ignored. The earlier 9-degree turn keeps gliding
	/// by half as much each step: +4.5, then +2.25.
	/// </summary>
	[Fact]
	public void SmoothOrbitGlidesAfterReleaseAndIgnoresTouchWhileDisabled()
	{
		CameraMoveTouchscreenStabilize c = Orbit<CameraMoveTouchscreenStabilize>();
		c.smooth = true;
		Touch(TouchPhase.Moved, 0, 0, 10, 0);
		Engine.Step(0.1f);
		Assert.Equal(39, c.x, 3);
		c.DisableTouch(true);
		Touch(TouchPhase.Moved, 0, 0, -100, 0);
		Engine.Step(0.1f);
		Assert.Equal(39 + 9 * 0.5f, c.x, 3);
		Input.touches = new Touch[0];
		Engine.Step(0.1f);
		Assert.Equal(39 + 9 * 0.75f, c.x, 3);
	}

	/// <summary>
	/// orbitButton is the orbit's own object, so both animators get "show". The touch orbit stays
	/// disabled until controlsOn.
	/// </summary>
	[Fact]
	public void CameraOnTurnsOnTheViewAndControls()
	{
		GameObject bar = Make("Bar", typeof(MaterialUI.EZAnim), typeof(Animator));
		CameraOn on = Make("Orbit", typeof(Camera), typeof(CameraMoveTouchscreen), typeof(CameraOn), typeof(MaterialUI.EZAnim), typeof(Animator)).GetComponent<CameraOn>();
		on.GetComponent<Camera>().enabled = on.GetComponent<CameraMoveTouchscreen>().enabled = false;
		(on.animationStart, on.orbitButton, on.topMenuBar) = (new GameObject(), on.gameObject, bar);
		on.turnOn();
		Assert.True(on.GetComponent<Camera>().enabled && !on.animationStart.activeSelf && !on.GetComponent<CameraMoveTouchscreen>().enabled);
		Assert.True(on.GetComponent<Animator>().GetBool("show") && bar.GetComponent<Animator>().GetBool("show"));
		on.controlsOn();
		Assert.True(on.GetComponent<CameraMoveTouchscreen>().enabled);
	}

	[Fact]
	public void CameraCheckerFollowsTheMainCamera()
	{
		Camera walk = new GameObject("Walk").AddComponent<Camera>();
		Camera orbit = new GameObject("Orbit").AddComponent<Camera>();
		CameraChecker checker = new GameObject("Checker").AddComponent<CameraChecker>();
		Engine.Step(0.1f);
		// With both cameras enabled, the first one created is followed. Disabling it moves the
		// checker to the other.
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
			// Layers 3 and 9 get 50 and 120, summing to 170, while layer 0 stays 0. Without
			// shorter culling all stay 0. Occlusion culling is on unless disableCulling is set.
			Assert.Equal(shorter ? 170 : 0, cam.layerCullDistances[3] + cam.layerCullDistances[9] + cam.layerCullDistances[0]);
			Assert.Equal(!disable, cam.useOcclusionCulling);
		}
	}

	[Fact]
	public void FPSLimiterSetsTheFrameRate()
	{
		FPSLimiter limiter = new GameObject("Limiter").AddComponent<FPSLimiter>();
		Engine.Step(0.1f);
		// The defaults give no vSync and 60 frames per second. A new FPS value takes effect after
		// the next step.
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

	[Theory]
	[InlineData(FOVChanger.ColliderOption.fieldOfView, 72.5f, 66.25f, 60)]
	[InlineData(FOVChanger.ColliderOption.walkSpeed, 1.5f, 1.75f, 2)]
	[InlineData(FOVChanger.ColliderOption.outsideSounds, -20, -15, 0)]
	public void ZoneBlendsInOnEntryAndOutOnExit(FOVChanger.ColliderOption change, float halfIn, float halfOut, float end)
	{
		FOVChanger f = Zone(change);
		// Returns 1 when GetFloat reports no value, which matches none of the expected numbers.
		float Value() => change == FOVChanger.ColliderOption.fieldOfView ? f.cameraSource.fieldOfView
			: change == FOVChanger.ColliderOption.walkSpeed ? f.FPSController.m_deltaWalkSpeed : f.animEvents.audioMaster.GetFloat("outdoorVol", out float v) ? v : 1;
		Send(f, "OnTriggerEnter");
		Steps(5);
		// Field of view and walk speed reach halfway after five steps each way: 60 to 85 gives
		// 72.5 then 66.25, and 2 to 1 gives 1.5 then 1.75. The outdoor volume case expects -20 and
		// then -15. All three end at their start after 20 more steps.
		Assert.Equal(halfIn, Value(), 3);
		Send(f, "OnTriggerExit");
		Steps(5);
		Assert.Equal(halfOut, Value(), 3);
		Steps(20);
		Assert.Equal(end, Value());
	}

	/// <summary>
	/// Without blending, "indoor" sets 85 at once and "outdoor" sets 60. After SetFOV("outdoor",
	/// true, 40), a trigger five steps later leaves 40 in place. One six steps later blends to 85
	/// within 11 steps.
	/// </summary>
	[Fact]
	public void SetFOVHoldsEntriesOffForOneSecond()
	{
		FOVChanger f = Zone(FOVChanger.ColliderOption.fieldOfView);
		f.SetFOV("indoor", false, 0);
		Assert.Equal(85, f.cameraSource.fieldOfView);
		Steps(6);
		f.SetFOV("outdoor", false, 0);
		Assert.Equal(60, f.cameraSource.fieldOfView);
		f.SetFOV("outdoor", true, 40);
		Steps(5);
		Send(f, "OnTriggerEnter");
		Steps(5);
		Assert.Equal(40, f.cameraSource.fieldOfView);
		Steps(6);
		Send(f, "OnTriggerEnter");
		Steps(11);
		Assert.Equal(85, f.cameraSource.fieldOfView);
	}
}
