// Stand-in for the Unity engine's Transform and RectTransform: a hierarchy of local positions, rotations
// and scales, with world values worked out through the parents.
namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition) + parentTransform.position;
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), scale = parentTransform.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		/// <summary>Each angle from 0 to 360.</summary>
		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 right => rotation * Vector3.right;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// With no parent this stub gives 0; Unity gives the index among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
			if (wasActive != gameObject.activeInHierarchy)
				Engine.Activation(gameObject, !wasActive);
		}

		public void SetAsLastSibling()
		{
			// A root transform is left unmoved here; Unity moves it to the end of the scene's
			// roots.
			if (parentTransform == null)
				return;
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}

		public void LookAt(Transform target)
		{
			Vector3 forward = target.position - position;
			if (forward.magnitude > 1e-6f)
				rotation = Quaternion.LookRotation(forward, Vector3.up);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// This stub uses localPosition; in Unity it is the pivot's offset from the anchors'
		/// reference point.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
