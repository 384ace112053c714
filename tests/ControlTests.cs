using MaterialUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class ControlTests : SceneTest
{
	static float Axis(string name) => CrossPlatformInputManager.GetAxis(name);

	static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

	static archJoystick Joystick(archJoystick.JoystickOption type = archJoystick.JoystickOption.Move)
	{
		GameObject go = Make("Joystick", typeof(archJoystick));
		go.transform.position = new Vector3(200, 200, 0);
		archJoystick j = go.GetComponent<archJoystick>();
		j.joystickType = type;
		j.FPSScript = go.AddComponent<FirstPersonController>();
		j.FPSCamera = go.transform;
		go.SetActive(true);
		Engine.Step(0.1f);
		return j;
	}

	/// <summary>
	/// The joystick's own "Horizontal" replaces the old axis, so updating the old one reads 0. From
	/// centre (200, 200) with range 100, a drag to x 250 gives 0.5. A drag to y 500 clamps the knob
	/// at 300 and gives Vertical 1. Release recentres it. With the dead zone on, a 20-pixel drag
	/// gives 0. After re-enabling with range 80, 60 / 80 gives 0.75.
	/// </summary>
	[Fact]
	public void JoystickDragSetsAxesWithinRangeAndReleaseRecentres()
	{
		var old = new CrossPlatformInputManager.VirtualAxis("Horizontal");
		CrossPlatformInputManager.RegisterVirtualAxis(old);
		archJoystick j = Joystick();
		old.Update(1);
		Assert.Equal(0, Axis("Horizontal"));
		j.OnDrag(At(250, 200));
		Assert.Equal((0.5f, 0f), (Axis("Horizontal"), Axis("Vertical")));
		j.OnDrag(At(200, 500));
		Assert.Equal((300f, 0f, 1f), (j.transform.position.y, Axis("Horizontal"), Axis("Vertical")));
		j.OnPointerUp(At(0, 0));
		Assert.Equal((200f, 0f), (j.transform.position.y, Axis("Vertical")));

		j.enableDeadZone = true;
		j.OnDrag(At(220, 200));
		Assert.Equal(0, Axis("Horizontal"));
		j.enabled = false;
		Assert.False(CrossPlatformInputManager.AxisExists("Horizontal") || CrossPlatformInputManager.AxisExists("Vertical"));
		j.StartMovementRange = 80;
		j.enabled = true;
		j.OnDrag(At(260, 200));
		Assert.Equal(0.75f, Axis("Horizontal"));
	}

	/// <summary>
	/// The range is recomputed when the control is re-enabled. Against 720 x 600 on a 1080 x 1200
	/// screen, match 0 scales the base 100 by 1.5 to 150, and match 1 scales it by 2 to 200.
	/// </summary>
	[Theory]
	[InlineData(0f, 150)]
	[InlineData(1f, 200)]
	[InlineData(0.5f, 100)]
	public void JoystickScalesItsRangeByTheCanvasScalerRule(float match, int range)
	{
		(Screen.width, Screen.height) = (1080, 1200);
		archJoystick j = Joystick();
		j.enabled = false;
		j.scaleArea = true;
		j.canvasScaler = j.gameObject.AddComponent<CanvasScaler>();
		j.canvasScaler.referenceResolution = new Vector2(720, 600);
		j.canvasScaler.matchWidthOrHeight = match;
		j.enabled = true;
		Assert.Equal(range, j.MovementRange);
	}

	/// <summary>
	/// A 50-pixel deflection of a 100 range halves m_WalkSpeed from 2 to 1. Release restores 2.
	/// </summary>
	[Fact]
	public void JoystickSmoothMoveFollowsDeflection()
	{
		archJoystick j = Joystick();
		j.enableSmoothMove = true;
		j.OnPointerDown(At(0, 0));
		j.OnDrag(At(200, 250));
		Assert.Equal(1f, j.FPSScript.m_WalkSpeed, 3);
		j.OnPointerUp(At(0, 0));
		Assert.Equal(2, j.FPSScript.m_WalkSpeed);
	}

	/// <summary>
	/// After release, a 40-degree pitch is down to 20 after 0.5 seconds and fully level after
	/// another 0.6 seconds.
	/// </summary>
	[Fact]
	public void RotateJoystickLevelsTheCameraAfterRelease()
	{
		archJoystick j = Joystick(archJoystick.JoystickOption.Rotate);
		j.stabilize = true;
		j.transform.localRotation = Quaternion.Euler(40, 0, 0);
		j.OnPointerUp(At(0, 0));
		Engine.Step(0.5f);
		Assert.Equal(20, j.FPSScript.m_MouseLook.m_CameraTargetRot.eulerAngles.x, 2);
		Engine.Step(0.6f);
		Assert.Equal(Quaternion.identity, j.FPSScript.m_MouseLook.m_CameraTargetRot);
	}

	static archTouchPad Pad(archTouchPad.AxisOption axes)
	{
		GameObject go = Make("Pad", typeof(archTouchPad));
		archTouchPad p = go.GetComponent<archTouchPad>();
		(p.axesToUse, p.Xsensitivity, p.Ysensitivity, p.Zsensitivity, p.smoothMoveMagnitude) = (axes, 2, 1, 1, 200);
		p.FPSScript = go.AddComponent<FirstPersonController>();
		p.FPSCamera = go.transform;
		go.SetActive(true);
		return p;
	}

	/// <summary>
	/// Moving from (100, 100) to (160, 180) is a delta of (60, 80). X sensitivity 2 makes it (120,
	/// 80), which normalises to 0.832 and 0.555. The 100-pixel distance is half of
	/// smoothMoveMagnitude 200, so walk speed drops from 2 to 1. Ended zeroes both axes and
	/// restores 2.
	/// </summary>
	[Fact]
	public void TouchPadDragSetsNormalisedAxes()
	{
		archTouchPad p = Pad(archTouchPad.AxisOption.Both);
		p.enableSmoothMove = true;
		Touch(TouchPhase.Began, 100, 100, 0, 0);
		Engine.Step(0.1f);
		Touch(TouchPhase.Moved, 160, 180, 0, 0);
		Engine.Step(0.1f);
		Assert.Equal(0.832f, Axis("Mouse X"), 3);
		Assert.Equal(0.555f, Axis("Vertical"), 3);
		Assert.Equal(1, p.FPSScript.m_WalkSpeed, 3);
		Touch(TouchPhase.Ended, 160, 180, 0, 0);
		Engine.Step(0.1f);
		Assert.Equal((0f, 0f, 2f), (Axis("Mouse X"), Axis("Vertical"), p.FPSScript.m_WalkSpeed));

		p.disableOnPoints = true;
		Touch(TouchPhase.Moved, 160, 180, 0, 0);
		Engine.Step(0.1f);
		Assert.Equal(0, Axis("Mouse X"));
	}

	/// <summary>
	/// Moving one finger while the other stays put drives only Mouse Y, leaving Mouse X and
	/// Vertical at 0. The 30-degree pitch is level within 14 steps after the touches end. Disabling
	/// removes all four axes, including a "Horizontal" registered elsewhere.
	/// </summary>
	[Fact]
	public void TwoFingerTouchPadZoomsAndLevelsTheCamera()
	{
		archTouchPad p = Pad(archTouchPad.AxisOption.BothWithTwoFinger);
		p.stabilize = true;
		p.transform.localRotation = Quaternion.Euler(30, 0, 0);
		Touch(TouchPhase.Began, 0, 0, 0, 0, 100, 0, 0, 0);
		Engine.Step(0.1f);
		Touch(TouchPhase.Moved, 0, 100, 0, 0, 100, 0, 0, 0);
		Engine.Step(0.1f);
		Assert.Equal((0f, 0f, 1f), (Axis("Mouse X"), Axis("Vertical"), Axis("Mouse Y")));
		Touch(TouchPhase.Ended, 0, 100, 0, 0, 100, 0, 0, 0);
		Engine.Step(0.1f);
		Assert.Equal(0, Axis("Mouse Y"));
		Input.touches = new Touch[0];
		Steps(14);
		Assert.Equal(Quaternion.identity, p.FPSScript.m_MouseLook.m_CameraTargetRot);

		CrossPlatformInputManager.RegisterVirtualAxis(new CrossPlatformInputManager.VirtualAxis("Horizontal"));
		p.enabled = false;
		foreach (string axis in new[] { "Mouse X", "Vertical", "Mouse Y", "Horizontal" })
			Assert.False(CrossPlatformInputManager.AxisExists(axis));
	}

	[Theory]
	[InlineData(ControlsToggle.ControlOption.Touchpad, true)]
	[InlineData(ControlsToggle.ControlOption.Joystick, true)]
	[InlineData(ControlsToggle.ControlOption.Touchpad, false)]
	public void ToggleSwitchesBetweenJoystickAndTouchpad(ControlsToggle.ControlOption option, bool disableAxis)
	{
		GameObject joystick = Joystick().gameObject, touchpad = Pad(archTouchPad.AxisOption.Both).gameObject;
		touchpad.GetComponent<archTouchPad>().enabled = false;
		ControlsToggle t = Make("Settings", typeof(ControlsToggle), typeof(SwitchConfig), typeof(TutorialPanel), typeof(materialUI_OpenPanel)).GetComponent<ControlsToggle>();
		(t.controlSetting, t.joystickDisableAxis, t.touchpadDisableAxis, t.joysticks, t.touchpads) = (option, disableAxis, disableAxis, new[] { joystick }, new[] { touchpad });
		(t.menuToggle, t.tutorialScript, t.buttonsScript) = (t.GetComponent<SwitchConfig>(), t.GetComponent<TutorialPanel>(), t.GetComponent<materialUI_OpenPanel>());
		(t.tutorialScript.pages, t.buttonsScript.settingButton) = (new[] { new GameObject(), new GameObject() }, new[] { new GameObject(), new GameObject() });
		(t.joystickCanvas, t.touchpadCanvas) = (new GameObject(), new GameObject());
		bool pad = option == ControlsToggle.ControlOption.Touchpad;

		t.Toggle();
		// The touchpad option turns the menu toggle on, shows page 1 and the touchpad canvas, and
		// stores 1. The joystick option does the opposite and stores 0. Only when the disable flag
		// is set does the touchpad option also disable the joystick and enable the touchpad;
		// otherwise both keep their start states.
		Assert.Equal((pad, !pad, pad, pad ? 1 : 0, !pad, pad, !pad || !disableAxis, pad && disableAxis), (t.menuToggle.isOn, t.tutorialScript.pages[0].activeSelf, t.tutorialScript.pages[1].activeSelf,
			PlayerPrefs.GetInt("changeControls"), t.joystickCanvas.activeSelf, t.touchpadCanvas.activeSelf, joystick.GetComponent<archJoystick>().enabled, touchpad.GetComponent<archTouchPad>().enabled));
	}

	[Fact]
	public void SettingsPanelOpensAndChangesControls()
	{
		GameObject go = Make("Settings", typeof(materialUI_OpenPanel));
		materialUI_OpenPanel s = go.GetComponent<materialUI_OpenPanel>();
		s.openedPanel = Make("Panel", typeof(DialogBoxConfig));
		s.settingToggle = System.Array.ConvertAll(new int[3], i => new GameObject().AddComponent<Toggle>());
		Transform buttons = new GameObject().transform;
		s.settingButton = System.Array.ConvertAll(new[] { "0", "1", "2" }, n => new GameObject(n));
		System.Array.ForEach(s.settingButton, b => b.transform.SetParent(buttons));
		s.delay = 0.5f;
		go.SetActive(true);

		// ButtonControls(2) reopens the panel. Five steps later toggle 2 is on, 2 is stored, and
		// button "0" has moved to the last slot. Five more steps close the panel. ArraySet(2)
		// keeps "0" last, and ArraySet(1) puts "2" last.
		s.MouseDown();
		Assert.True(s.openedPanel.activeSelf);
		s.openedPanel.SetActive(false);
		s.ButtonControls(2);
		Assert.True(s.openedPanel.activeSelf);
		Steps(5);
		Assert.True(s.settingToggle[2].isOn);
		Assert.Equal((2, "0"), (PlayerPrefs.GetInt("changeControls"), buttons.GetChild(2).gameObject.name));
		Steps(5);
		Assert.False(s.openedPanel.activeSelf);
		s.ArraySet(2);
		Assert.Equal("0", buttons.GetChild(2).gameObject.name);
		s.ArraySet(1);
		Assert.Equal("2", buttons.GetChild(2).gameObject.name);
	}

	/// <summary>
	/// canvDisable turns raycast blocking off, and canvEnable turns it back on.
	/// </summary>
	[Fact]
	public void BlockRaycastTouchpadSetsBlocksRaycasts()
	{
		BlockRaycastTouchpad b = new GameObject("Pad").AddComponent<BlockRaycastTouchpad>();
		b.canvasGr = b.gameObject.AddComponent<CanvasGroup>();
		b.canvDisable();
		Assert.False(b.canvasGr.blocksRaycasts);
		b.canvEnable();
		Assert.True(b.canvasGr.blocksRaycasts);
	}
}
