// Stand-in for Unity 4's built-in components (namespace UnityEngine). There is no renderer, sound
// device, animation system or physics engine here: a transform without parent rotation or scale,
// a camera that only casts rays, colliders that are level planes to rays and plain triggers to the
// host, a body and a navigation agent that move in straight lines, and sound and animation that
// only remember what they were asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>World position: the parent's position plus localPosition.</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera whose object is tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return Engine.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}

		/// <summary>A perspective ray from the camera through a point of an 800 x 480 screen.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float height = (float)Math.Tan(fieldOfView * Math.PI / 360);
			Vector3 direction = new Vector3((position.x / 400 - 1) * height * 800 / 480, (position.y / 240 - 1) * height, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>Every active, enabled collider is a level plane through its object's position.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
			{
				foreach (Collider c in g.components.OfType<Collider>().Where(c => c.enabled))
				{
					float distance = (g.transform.position.y - ray.origin.y) / ray.direction.y;
					if (distance > 0 && !float.IsInfinity(distance))
					{
						hits.Add(new RaycastHit { collider = c, point = ray.origin + ray.direction * distance });
					}
				}
			}
			return hits.ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider
	{
	}

	/// <summary>Mass 1, no gravity, no collisions: a force is one physics step, a frame long.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * Engine.FrameLength;
		}

		internal void Move(float deltaTime)
		{
			transform.position = transform.position + velocity * deltaTime;
		}
	}

	/// <summary>Walks straight toward its destination by speed x deltaTime each frame.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public void SetDestination(Vector3 target)
		{
			destination = target;
		}

		public void Stop()
		{
			destination = null;
		}

		internal void Move(float deltaTime)
		{
			if (destination == null || !enabled)
			{
				return;
			}
			Vector3 way = destination.Value - transform.position;
			float step = speed * deltaTime;
			transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No sound device: PlayOneShot plays nothing.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>No animation system: it only remembers the animation asked for.</summary>
	public class Animation : Behaviour
	{
		public string playing;

		public void Play(string animation)
		{
			playing = animation;
		}

		public void Stop()
		{
			playing = null;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = new Color(1, 1, 1, 1);
		public float emissionRate;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public float range = 10;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}
}
