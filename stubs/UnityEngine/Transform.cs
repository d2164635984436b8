// Stand-in for Unity's Transform and RectTransform: a parent and children, world position = parent's world
// position + localPosition (no rotation), localScale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// Adds localPosition without the parent's scale; Unity also scales it by the parent's
			// scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
		}

		public Transform Find(string childName)
		{
			// Looks only at direct children by exact name; Unity's Transform.Find also takes a
			// path such as 'a/b'.
			foreach (Transform child in children)
			{
				if (child.name == childName)
				{
					return child;
				}
			}
			return null;
		}

		public Transform FindChild(string childName)
		{
			return Find(childName);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + Vector3.Scale(lossyScale, point);
		}

		internal virtual void CopyFrom(Transform source)
		{
			localPosition = source.localPosition;
			localScale = source.localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		internal override void CopyFrom(Transform source)
		{
			base.CopyFrom(source);
			RectTransform rect = source as RectTransform;
			if (rect != null)
			{
				sizeDelta = rect.sizeDelta;
			}
		}
	}
}
