/*
 * Applies the chosen control scheme rather than flipping it. Toggle reads controlSetting, sets the
 * settings-menu switch, and sends the matching index (1 for touchpad, 0 for joystick) to the
 * tutorial and button scripts. It then swaps which control canvas is active.
 */
using UnityEngine;
using MaterialUI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Toggles controll mode for mobiles. Modifies between joystick and touchpad.
/// Disables tutorial GUI and toggles in settings menu.
/// </summary>
public class ControlsToggle : MonoBehaviour
{
	public enum ControlOption {Joystick, Touchpad};
	[Header("")]
	public ControlOption controlSetting;

	[Header("Joystick Controls")]
	public GameObject joystickCanvas;
	public GameObject[] joysticks;
	
	[Header("Touchpad Controls")]
	public GameObject touchpadCanvas;
	public GameObject[] touchpads;
	[Header("Settings Menu")]
	public MaterialUI.SwitchConfig menuToggle;
	public TutorialPanel tutorialScript;
	public MaterialUI.materialUI_OpenPanel buttonsScript;

	/// <summary>
	/// Each flag gates both the disabling and the re-enabling of its kind's input components. With
	/// a flag off, those components keep their enabled state and only the canvas changes.
	/// </summary>
	public bool joystickDisableAxis = true;
	public bool touchpadDisableAxis = true;

	/// <summary>
	/// Toggles controls and prepares menu
	/// </summary>
	public void Toggle()
	{
		if(controlSetting == ControlOption.Touchpad)
		{
			menuToggle.TurnOn();

			tutorialScript.JumpTo(1);
			buttonsScript.ArraySet(1);
			
			// The outgoing scheme's components are switched off before the canvases swap, and the
			// incoming ones are switched on after. Each array element needs an archJoystick or
			// archTouchPad component, because the result is used without a null check.
			if(joystickDisableAxis)
			{
				for(int i = 0; i < joysticks.Length; i++)
				{
					joysticks[i].GetComponent<archJoystick>().enabled = false;
				}
			}
			
			joystickCanvas.SetActive(false);
			touchpadCanvas.SetActive(true);
			
			if(touchpadDisableAxis)
			{
				for(int i = 0; i < touchpads.Length; i++)
				{
					touchpads[i].GetComponent<archTouchPad>().enabled = true;
				}
			}
		}
		
		else
		{
			menuToggle.TurnOff();

			tutorialScript.JumpTo(0);
			buttonsScript.ArraySet(0);
			
			if(touchpadDisableAxis)
			{
				for(int i = 0; i < touchpads.Length; i++)
				{
					touchpads[i].GetComponent<archTouchPad>().enabled = false;
				}
			}
			
			touchpadCanvas.SetActive(false);
			joystickCanvas.SetActive(true);

			if(joystickDisableAxis)
			{
				for(int i = 0; i < joysticks.Length; i++)
				{
					joysticks[i].GetComponent<archJoystick>().enabled = true;
				}
			}
		}
	}

}
