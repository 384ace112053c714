// Stand-in for the engine's standard assets: the cross-platform input manager's virtual axes, and the
// first-person controller's walk speeds and mouse look, as the project's controls set them.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

		public class VirtualAxis
		{
			public string name { get; private set; }
			public float GetValue { get; private set; }

			public VirtualAxis(string name)
			{
				this.name = name;
			}

			public void Update(float value)
			{
				GetValue = value;
			}
		}

		public static bool AxisExists(string name) => axes.ContainsKey(name);

		public static void RegisterVirtualAxis(VirtualAxis axis)
		{
			axes[axis.name] = axis;
		}

		public static void UnRegisterVirtualAxis(string name)
		{
			axes.Remove(name);
		}

		/// <summary>The axis' value, 0 for an axis nobody registered.</summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out VirtualAxis axis) ? axis.GetValue : 0;
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class MouseLook
	{
		public Quaternion m_CameraTargetRot = Quaternion.identity;
	}

	public class FirstPersonController : MonoBehaviour
	{
		public float m_WalkSpeed = 2;
		public float m_deltaWalkSpeed = 2;
		public MouseLook m_MouseLook = new MouseLook();
	}
}
