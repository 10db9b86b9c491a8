// Stand-in for the Unity engine's physics: Rigidbody motion, box colliders hit by Physics.Raycast, layers, and an orthographic
// Camera showing a 960x640 screen, one world unit a pixel, centred on its position.
// Collisions are not detected; the host sends OnCollisionEnter with SendMessage and a Collision.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		VelocityChange = 2
	}

	public class Rigidbody : Component
	{
		public Vector3 angularVelocity;
		private Vector3 currentVelocity;

		public Vector3 velocity
		{
			get { return currentVelocity; }
			set { currentVelocity = value; }
		}

		/// <summary>
		/// No mass is used here: the force is scaled by deltaTime and added to velocity at once, as
		/// if mass were 1, while Unity divides by the body's mass and applies it in its next
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			currentVelocity = currentVelocity + force * Time.deltaTime;
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange)
			{
				currentVelocity = currentVelocity + force;
			}
			else
			{
				// Every mode other than VelocityChange acts as the default force mode here, unlike
				// Unity, where Acceleration and Impulse differ from it.
				AddForce(force);
			}
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity = angularVelocity + torque * Time.deltaTime;
		}

		internal void Move(float deltaTime)
		{
			transform.position = transform.position + currentVelocity * deltaTime;
			float speed = angularVelocity.magnitude;
			if (speed > 0f)
			{
				transform.Rotate(angularVelocity, speed * deltaTime * 57.29578f);
			}
		}
	}

	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		public Collider()
		{
			enabled = true;
		}

		public bool enabled { get; set; }

		internal bool Hit(Ray ray, float distance)
		{
			Vector3 c = transform.position + center;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { c.x - size.x / 2f, c.y - size.y / 2f, c.z - size.z / 2f };
			float[] high = { c.x + size.x / 2f, c.y + size.y / 2f, c.z + size.z / 2f };
			float near = 0f;
			float far = distance;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(direction[i]) < 1E-9f)
				{
					if (origin[i] < low[i] || origin[i] > high[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (low[i] - origin[i]) / direction[i];
				float t2 = (high[i] - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far)
				{
					return false;
				}
			}
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class Collision
	{
		private readonly GameObject other;

		public Collision(GameObject other)
		{
			this.other = other;
		}

		public GameObject gameObject
		{
			get { return other; }
		}

		public Transform transform
		{
			get { return other.transform; }
		}
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindObjectOfType<Camera>(); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Ray(new Vector3(eye.x + position.x - 480f, eye.y + position.y - 320f, eye.z), Vector3.forward);
		}
	}

	public struct LayerMask
	{
		private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Button", 8 }, { "NGUI", 9 }, { "OilDeliveryButton", 10 }
		};

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(ray, distance))
				{
					return true;
				}
			}
			return false;
		}
	}
}
