/*
 * Drives an on-screen stick from pointer events and feeds its position into cross-platform input
 * axes. On enable it sizes the travel range, optionally to the screen, and registers its axes.
 * Pointer down, drag and up then move the knob around the position captured in Start and turn the
 * offset into axis values; a Move stick also scales the first-person walk speed. On release, a
 * Rotate stick eases the camera back to straight ahead over several frames in Update. Disabling
 * removes the registered axes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;


namespace UnityStandardAssets.CrossPlatformInput
{
    [AddComponentMenu("Jalvetro Mobile/Joystick")]
	public class archJoystick : MonoBehaviour, IPointerUpHandler, IDragHandler, IPointerDownHandler  
    {	
		public enum AxisOption    
        {
            // Options for which axes to use
            Both, // Use both
            OnlyHorizontal, // Only horizontal
            OnlyVertical // Only vertical
        }

        public enum JoystickOption
        {
            Move,
            Rotate
        }

        public int StartMovementRange = 100; // The default distance in pixels the joystick can travel
        [HideInInspector]public int MovementRange = 100; // The distance in pixels the joystick can travel
		public string horizontalAxisName = "Horizontal"; 			// The name given to the horizontal axis for the cross platform input
		public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input
        public JoystickOption joystickType;	// The option for the joystick, Move or Rotate
        public AxisOption axesToUse = AxisOption.Both; // Toggle for which axes to use
		
		Vector3 m_StartPos;
		bool m_UseX; // Toggle for using the x axis
        bool m_UseY; // Toggle for using the Y axis
        CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
        CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Reference to the joystick in the cross platform input
		
		[Header("Scale joystick area with canvas")]
		public bool scaleArea;
		[HideInInspector]public float scaleFactor = 1.0f;
		public CanvasScaler canvasScaler;
				
		[Header("Stabilization")]
		public bool stabilize;
		public float duration = 1f;
		public float delayTime = 2f;
		private Quaternion targetRotation = Quaternion.Euler(0f, 0f, 0f);
		public Transform FPSCamera;
		public UnityStandardAssets.Characters.FirstPerson.FirstPersonController FPSScript;
		private float _startTime;
		private bool _stabilizingEnabled;

		[Header("Deadzone")]
		public bool enableDeadZone;
		[Range(0f,1f)]public float deadzone = 0.25f;
        
		[Header("Smooth move")]
		public bool enableSmoothMove;
		
        /// <summary>
        /// A width match (0) uses the width ratio and a height match (1) uses the height ratio; any
        /// other match value keeps the previous scaleFactor. Example: screen width 1920 over a
        /// reference of 960 gives 2, so a range of 100 becomes 200.
        /// </summary>
        void ScaleArea()
        {
			Vector2 canvasDimension = new Vector2(Screen.width, Screen.height);
			
			if (Mathf.Approximately(canvasScaler.matchWidthOrHeight, 0f)){
				scaleFactor = canvasDimension.x / canvasScaler.referenceResolution.x;
			} else if (Mathf.Approximately(canvasScaler.matchWidthOrHeight, 1f)){
				scaleFactor = canvasDimension.y / canvasScaler.referenceResolution.y;
			}
			MovementRange = (int)(StartMovementRange * scaleFactor);
        }
		
        void OnEnable()
        {
			// Reset first, so that with scaleArea off the range returns to its unscaled value.
			MovementRange = StartMovementRange;
			if (scaleArea) {
				ScaleArea();
			}
            CreateVirtualAxes();
			// Restores the full walk speed from the saved base, because drags overwrite
			// m_WalkSpeed with a fraction of it.
			if (joystickType == JoystickOption.Move && enableSmoothMove) {
				FPSScript.m_WalkSpeed = FPSScript.m_deltaWalkSpeed;
			}
        }
		

		void Start()
		{
            // Captured once; every drag offset and axis value is measured from this rest position.
            m_StartPos = transform.position;
		}

		void Update()
		{
			if (_stabilizingEnabled)
				StabilizeCam();
		}

        void UpdateVirtualAxes(Vector3 value)
        {
			// The offset from rest divided by the range, so a knob at the clamp edge has length 1.
			// Example with range 100: a knob 50 px right and 30 px down gives (-0.5, -0.3) after
			// the y flip, so horizontal reads 0.5 and vertical -0.3.
			var delta = m_StartPos - value;
			delta.y = -delta.y;
			
            delta /= MovementRange;
			// The dead zone is radial: the whole vector is zeroed while its length is under
			// deadzone, so the length 0.58 above passes at 0.25.
			if (enableDeadZone && delta.magnitude < deadzone) 
				delta = Vector3.zero;
			
            if (m_UseX)
            {
                m_HorizontalVirtualAxis.Update(-delta.x);
            }

            if (m_UseY)
            {
                m_VerticalVirtualAxis.Update(delta.y);
            }
			
			// Walk speed follows the stick length, here 0.58 of the base speed saved on pointer
			// down.
			if (joystickType == JoystickOption.Move && enableSmoothMove) {
				FPSScript.m_WalkSpeed = FPSScript.m_deltaWalkSpeed * delta.magnitude;
			}
        }

        void CreateVirtualAxes()
        {
            // set axes to use
            m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

            // create new axes based on axes to use
            if (m_UseX)
            {
                // An axis already registered under this name is removed first, so the new one
                // replaces it.
                if (CrossPlatformInputManager.AxisExists(horizontalAxisName))
					CrossPlatformInputManager.UnRegisterVirtualAxis(horizontalAxisName);
				m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
				
            }
            if (m_UseY)
            {
                if (CrossPlatformInputManager.AxisExists(verticalAxisName))
					CrossPlatformInputManager.UnRegisterVirtualAxis(verticalAxisName);
				m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
            }
        }

		public void OnDisable()
		{
			// remove the joysticks from the cross platform input
		    if (m_UseX && CrossPlatformInputManager.AxisExists(horizontalAxisName))
		       CrossPlatformInputManager.UnRegisterVirtualAxis(horizontalAxisName);
		        
			if (m_UseY && CrossPlatformInputManager.AxisExists(verticalAxisName))
		        CrossPlatformInputManager.UnRegisterVirtualAxis(verticalAxisName);
		}


        public void OnDrag(PointerEventData data)
        {
            Vector3 newPos = Vector3.zero;
            if (m_UseX)
            {
				// Offsets are truncated to whole pixels, and an unused axis stays 0, so the knob
				// moves only along enabled axes.
				int xDelta = (int)(data.position.x - m_StartPos.x);
				newPos.x = xDelta;
            }

            if (m_UseY)
            {
				int yDelta = (int)(data.position.y - m_StartPos.y);
                newPos.y = yDelta;
            }
			
			// ClampMagnitude keeps the knob inside a circle of MovementRange; a pointer 300 px
			// right with range 100 stops the knob 100 px right.
			transform.position = Vector3.ClampMagnitude(newPos, MovementRange) + m_StartPos;
			
            UpdateVirtualAxes(transform.position);
        }


		public void OnPointerUp(PointerEventData data)
        {
            transform.position = m_StartPos;
            UpdateVirtualAxes(m_StartPos);
			
			if (joystickType == JoystickOption.Rotate && stabilize) {
				// Starts easing the camera back; Update then calls StabilizeCam until it finishes.
				InitiateStabilizing(true);
			}

			if (joystickType == JoystickOption.Move && enableSmoothMove) {
				FPSScript.m_WalkSpeed = FPSScript.m_deltaWalkSpeed;
			}

        }

		public void OnPointerDown(PointerEventData data)
		{
			if (joystickType == JoystickOption.Rotate && stabilize) {
				InitiateStabilizing(false);
			}

			if (joystickType == JoystickOption.Move && enableSmoothMove) {
				// Saves the current walk speed as the base that drags scale and that release
				// restores.
				FPSScript.m_deltaWalkSpeed = FPSScript.m_WalkSpeed;
			}
		}

		private void InitiateStabilizing(bool value)
		{
			_stabilizingEnabled = value;
			_startTime = Time.time;
		}

		private void StabilizeCam()
		{
			// Interpolate FPS camera rotation to look straight ahead
			var timer = Time.time - _startTime;
			// Each frame slerps from the camera's current rotation toward identity by the elapsed
			// fraction, so the approach speeds up. With duration 1, a quarter second closes 25% of
			// the remaining gap; at 1 or more the rotation snaps to the target and stabilizing
			// stops.
			var percentageComplete = timer / duration;
			
			if (percentageComplete >= 1) {
				_stabilizingEnabled = false;
				FPSScript.m_MouseLook.m_CameraTargetRot = targetRotation;
			} else {
				FPSScript.m_MouseLook.m_CameraTargetRot = Quaternion.Slerp(FPSCamera.localRotation, targetRotation, percentageComplete);
			}
		}
	}
}
