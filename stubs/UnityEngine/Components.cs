// Stand-in for the Unity engine's built-in components and assets (Camera, Animator, Animation, physics,
// sprites, canvas groups, audio mixers), its UI, event and serialization types, and its script attributes.
// What the engine would render or play is kept where a caller can read it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float[] layerCullDistances = new float[32];
		public bool useOcclusionCulling = true;

		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main => ((Camera[])FindObjectsOfType(typeof(Camera))).FirstOrDefault(c => c.enabled);
	}

	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();
		/// <summary>
		/// SetTrigger accepts any name and the trigger stays set for good, and GetBool reports only
		/// names set this way. Unity is different: it warns about a parameter the controller does
		/// not define, and a transition that uses a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
		public bool GetBool(string name) => triggers.Contains(name);
	}

	public class Animation : Behaviour
	{
		string playing;

		/// <summary>
		/// Play always returns true and IsPlaying stays true for that name until another Play call.
		/// Unity returns false for a clip it does not have, and stops reporting a clip once it
		/// ends.
		/// </summary>
		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) => playing == name;
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool blocksRaycasts = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(params Type[] types) => this.types = types;
	}
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();

		/// <summary>
		/// Any name is stored and true is returned. Unity returns false for a parameter the mixer
		/// does not expose.
		/// </summary>
		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}

	public class AudioMixerSnapshot : Object
	{
		/// <summary>The snapshot last transitioned to, and the time the transition takes.</summary>
		public static (AudioMixerSnapshot snapshot, float timeToReach) lastTransition;
		public void TransitionTo(float timeToReach) => lastTransition = (this, timeToReach);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToList())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}

namespace UnityEngine.EventSystems
{
	public class EventTrigger : MonoBehaviour
	{
	}

	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
