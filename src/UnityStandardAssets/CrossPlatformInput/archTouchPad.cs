using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace UnityStandardAssets.CrossPlatformInput
{
    [AddComponentMenu("Jalvetro Mobile/TouchPad")] // Add the script to the component dropdown menu
    public class archTouchPad : MonoBehaviour
    {
        public enum AxisOption // Options for which axes to use
        {
            Both, // Use both
            BothWithTwoFinger, // Move with one finger, zoom with two
            OnlyHorizontal, // Only horizontal
            OnlyVertical // Only vertical
        }

        public AxisOption axesToUse = AxisOption.Both; // The options for the axes that the still will use
		public string horizontalAxisName = "Mouse X"; 			// The name given to the horizontal axis for the cross platform input
		public string verticalAxisName = "Vertical"; 				// The name given to the vertical axis for the cross platform input
		public string zoomAxisName = "Mouse Y"; 						// The name given to the zoom axis for the cross platform input
		[Tooltip("Name of the axis that is also enabled in Joystick scripts")]
		public string additionalAxisName = "Horizontal"; 			// The name given to the additional axis for the cross platform input

		public float Xsensitivity;
		public float Ysensitivity;
		public float Zsensitivity = 0.4f;
		
		bool m_UseX; // Toggle for using the x axis
        bool m_UseY; // Toggle for using the Y axis
        bool m_UseZ; // Toggle for using the Z axis
        CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
        CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Reference to the joystick in the cross platform input
		CrossPlatformInputManager.VirtualAxis m_ZoomVirtualAxis; // Reference to the joystick in the cross platform input
        
		[Header("Stabilization")]
		public bool stabilize;
		public float stabilizingDuration = 1f;
		public float delayTime = 2f;
		private Quaternion targetRotation = Quaternion.Euler(0f, 0f, 0f);
		public Transform FPSCamera;
		public UnityStandardAssets.Characters.FirstPerson.FirstPersonController FPSScript;
		private float _stabilizingTimer;
		private bool _stabilizingEnabled;
		
		[Header("Smooth move")]
		public bool enableSmoothMove;
		public float smoothMoveMagnitude = 120;
		private float smoothMagn = 120;
		
		private Touch touch;
		private Touch touchZero;
		private Touch touchOne;

		private Vector3 m_StartPos;
		private Vector3 m_CurrentPos;
		
		private Vector3 mt_StartPos;
		private Vector3 mt_CurrentPos;
		
		[Header("Scale touchpad magnitude lengh")]
		public bool scaleArea;
		public CanvasScaler canvasScaler;
		private float scaleFactor = 1.0f;
		
		public bool disableOnPoints;




		/// <summary>
		/// Same width-or-height rule as the joystick; smoothMagn is truncated to whole pixels, e.g.
		/// 120 × 1.5 = 180.
		/// </summary>
		void ScaleArea()
		{
			Vector2 canvasDimension = new Vector2(Screen.width, Screen.height);
			
			if (Mathf.Approximately(canvasScaler.matchWidthOrHeight, 0f)){
				scaleFactor = canvasDimension.x / canvasScaler.referenceResolution.x;
			} else if (Mathf.Approximately(canvasScaler.matchWidthOrHeight, 1f)){
				scaleFactor = canvasDimension.y / canvasScaler.referenceResolution.y;
			}
			smoothMagn = (int)(smoothMoveMagnitude * scaleFactor);
		}

		/// <summary>
		/// Started through Invoke by its name string, so renaming it breaks the call without a
		/// compile error.
		/// </summary>
		private void InitiateStabilizing()
		{
			_stabilizingEnabled = true;
			_stabilizingTimer = 0;
		}

		/// <summary>
		/// Accumulates frame time rather than reading a start timestamp, so time spent while
		/// disableOnPoints is set is not counted.
		/// </summary>
		private void StabilizeCam()
		{
			// Interpolate FPS camera rotation to look straight ahead
			_stabilizingTimer += Time.deltaTime;
			var timerPercent = _stabilizingTimer / stabilizingDuration;
			
			if (timerPercent >= 1) {
				FPSScript.m_MouseLook.m_CameraTargetRot = targetRotation;
				_stabilizingEnabled = false;
			} else {
				FPSScript.m_MouseLook.m_CameraTargetRot = Quaternion.Slerp(FPSCamera.localRotation, targetRotation, timerPercent);
			}
		}


		void OnEnable()
        {
			smoothMagn = smoothMoveMagnitude;
			if (scaleArea) {
				ScaleArea();
			}
            CreateVirtualAxes();
        }

        void OnDisable()
        {
            // remove the joysticks from the cross platform input
            if (m_UseX && CrossPlatformInputManager.AxisExists(horizontalAxisName))
                CrossPlatformInputManager.UnRegisterVirtualAxis(horizontalAxisName);
        
			if (m_UseY && CrossPlatformInputManager.AxisExists(verticalAxisName))
                CrossPlatformInputManager.UnRegisterVirtualAxis(verticalAxisName);
			
            // In two-finger mode the axis named by additionalAxisName is removed as well, though
            // only other components register it.
            if (m_UseZ) {
				if (CrossPlatformInputManager.AxisExists(zoomAxisName))
                	CrossPlatformInputManager.UnRegisterVirtualAxis(zoomAxisName);
				if (CrossPlatformInputManager.AxisExists(additionalAxisName))
					CrossPlatformInputManager.UnRegisterVirtualAxis(additionalAxisName);
			}
        }

        void CreateVirtualAxes()
        {
            // set axes to use
            m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal || axesToUse == AxisOption.BothWithTwoFinger);
            m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical || axesToUse == AxisOption.BothWithTwoFinger);
            m_UseZ = axesToUse == AxisOption.BothWithTwoFinger;

            // create new axes based on axes to use
            if (m_UseX)
            {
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
            if (m_UseZ)
            {
                if (CrossPlatformInputManager.AxisExists(zoomAxisName))
                	CrossPlatformInputManager.UnRegisterVirtualAxis(zoomAxisName);
				m_ZoomVirtualAxis = new CrossPlatformInputManager.VirtualAxis (zoomAxisName);
				CrossPlatformInputManager.RegisterVirtualAxis(m_ZoomVirtualAxis);
            }
        }


        /// <summary>
        /// Normalising makes the output a unit direction, so sensitivities only change the ratio
        /// between axes. E.g. (0.6, 0.8) with X 2 and Y 1 becomes (1.2, 0.8), then about (0.83,
        /// 0.55). A zero vector stays zero.
        /// </summary>
        void UpdateVirtualAxes(Vector3 value)
        {
			value = value.normalized;
            if (m_UseX)
                m_HorizontalVirtualAxis.Update(value.x);
            if (m_UseY)
                m_VerticalVirtualAxis.Update(value.y);
			if (m_UseZ)
               	m_ZoomVirtualAxis.Update(value.z);
        }

		void Update()
		{
			// Skips everything, including levelling and the axis reset on release.
			if (disableOnPoints) {
				return;
			}
			
			if (_stabilizingEnabled)
				StabilizeCam();
			
			// The cached touch is refreshed only while exactly one finger is down.
			if (Input.touchCount == 1) {
				touch = Input.GetTouch(0);
			}

			if (Input.touchCount == 1) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					m_StartPos = touch.position;
					
					if (enableSmoothMove) {
						// Only 1 or 2 are taken as full speeds, so a partial speed left by
						// smoothing is never stored as the base.
						if (FPSScript.m_WalkSpeed == 1.0f || FPSScript.m_WalkSpeed == 2.0f) {
							FPSScript.m_deltaWalkSpeed = FPSScript.m_WalkSpeed;
						}
					}
				}
			}

			if (Input.touchCount == 1) {
				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					UpdateVirtualAxes (Vector3.zero);
					
					if (enableSmoothMove) {
						if (FPSScript.m_deltaWalkSpeed == 1.0f || FPSScript.m_deltaWalkSpeed == 2.0f) {
							FPSScript.m_WalkSpeed = FPSScript.m_deltaWalkSpeed;
						}
					}
				}
			}
			
			if (Input.touchCount == 1) {
				if (Input.GetTouch (0).phase == TouchPhase.Moved) {
					m_CurrentPos = touch.position;
					// Normalised, so only the direction from the touch start counts, not its
					// distance.
					Vector2 delta = new Vector2 (m_CurrentPos.x - m_StartPos.x, m_CurrentPos.y - m_StartPos.y).normalized;
					delta.x *= Xsensitivity;
					delta.y *= Ysensitivity;
					UpdateVirtualAxes (new Vector3 (delta.x, delta.y, 0));
				}
			}
			if (enableSmoothMove && Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Moved) {
				Vector3 delta = m_StartPos - m_CurrentPos;
				// Only while the finger moves, so release keeps the full speed. Distance from the
				// touch start over smoothMagn, clamped to 0..1, scales the walk speed: 90 px with
				// smoothMagn 180 gives half speed.
				float mag = Mathf.Clamp01(delta.magnitude / smoothMagn);
				FPSScript.m_WalkSpeed = FPSScript.m_deltaWalkSpeed * mag;
			}

			if (Input.touchCount == 2) {
				touchZero = Input.GetTouch (0);
				touchOne = Input.GetTouch (1);
			}
			
			if (Input.touchCount == 2) {
				if (Input.GetTouch (0).phase == TouchPhase.Began || Input.GetTouch (1).phase == TouchPhase.Began) {
                   // The midpoint of both fingers is the reference for the two-finger drag.
                   mt_StartPos = Vector3.Lerp(touchZero.position, touchOne.position, 0.5f);
				}
			}
			
			if (Input.touchCount == 2) {
				if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (1).phase == TouchPhase.Ended) {
					UpdateVirtualAxes (Vector3.zero);
					
					if (stabilize)
						Invoke("InitiateStabilizing", delayTime * Time.deltaTime);
				}
			}
			
			if (Input.touchCount == 2) {
				if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved) {
					mt_CurrentPos = Vector3.Lerp(touchZero.position, touchOne.position, 0.5f);
					// Horizontal midpoint motion drives x and vertical motion drives the zoom axis
					// z; y is 0, so the vertical axis receives 0.
					Vector3 delta = new Vector3 (mt_CurrentPos.x - mt_StartPos.x, 0, mt_CurrentPos.y - mt_StartPos.y).normalized;
					delta.x *= Xsensitivity;	
					delta.z *= Zsensitivity;
					UpdateVirtualAxes (delta);
				}
			}
		}
	}
}
