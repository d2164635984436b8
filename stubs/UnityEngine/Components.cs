// Stand-in for Unity's built-in components: Sprite, Camera (orthographic), Renderer, Collider/BoxCollider with
// Physics.OverlapSphere, and AudioSource / ParticleSystem that play for a set number of frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// Screen pixels to world units through the orthographic view centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float worldHeight = orthographicSize * 2f;
			float worldWidth = worldHeight * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (screen.x / Screen.width - 0.5f) * worldWidth, centre.y + (screen.y / Screen.height - 0.5f) * worldHeight, centre.z + screen.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		private static int nextId;
		// Tells touching pairs apart; a copy made by Instantiate takes a new one.
		internal int id = ++nextId;
		public bool enabled = true;

		internal void NewId()
		{
			id = ++nextId;
		}

		internal virtual Vector3 Min { get { return transform.position; } }
		internal virtual Vector3 Max { get { return transform.position; } }

		public Vector3 ClosestPointOnBounds(Vector3 point)
		{
			Vector3 min = Min;
			Vector3 max = Max;
			return new Vector3(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y), Mathf.Clamp(point.z, min.z, max.z));
		}

		internal bool Touches(Collider other)
		{
			Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	// A box around its transform: centre offset and size, scaled by the transform's scale.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		private Vector3 HalfSize
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) / 2f;
			}
		}

		internal override Vector3 Min { get { return transform.position + center - HalfSize; } }
		internal override Vector3 Max { get { return transform.position + center + HalfSize; } }
	}

	public static class Physics
	{
		// The live colliders on the masked layers that a sphere touches.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Engine.LiveColliders(layerMask))
			{
				if ((c.ClosestPointOnBounds(position) - position).sqrMagnitude <= radius * radius)
				{
					hits.Add(c);
				}
			}
			return hits.ToArray();
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		public int lengthFrames = 30;
		private int framesLeft;

		public bool isPlaying
		{
			get { return framesLeft > 0; }
		}

		public void Play()
		{
			framesLeft = lengthFrames;
		}

		public void Stop()
		{
			framesLeft = 0;
		}

		internal override void Tick()
		{
			if (framesLeft > 0 && !loop)
			{
				framesLeft--;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public int durationFrames = 30;
		private int framesLeft;

		public bool isPlaying
		{
			get { return framesLeft > 0; }
		}

		public bool isStopped
		{
			get { return framesLeft <= 0; }
		}

		public void Play()
		{
			framesLeft = durationFrames;
		}

		public void Stop()
		{
			framesLeft = 0;
		}

		internal override void Tick()
		{
			if (framesLeft > 0 && Time.timeScale > 0f)
			{
				framesLeft--;
			}
		}
	}
}
