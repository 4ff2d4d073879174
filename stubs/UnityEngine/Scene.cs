// Stand-in for the Unity engine's scene types (not the engine itself). There is no physics
// simulation: bodies keep the velocity they are given, a wheel joint turns at its motor's speed
// while the motor is on, and Physics2D.OverlapCircle is a plain geometric test.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
		public float gravityScale = 1f;

		// Degrees about z, kept in the transform.
		public float rotation
		{
			// Read back from the quaternion, the angle is an equivalent one between -360 and 360:
			// a body set to 450 reads -270, whereas Unity's body keeps the angle it was given.
			get { Quaternion q = transform.rotation; return 2f * Mathf.Rad2Deg * (float)System.Math.Atan2(q.z, q.w); }
			set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
		}

		public void MoveRotation(float angle) { rotation = angle; }
	}

	public struct JointMotor2D
	{
		public float motorSpeed;
		public float maxMotorTorque;
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class WheelJoint2D : Behaviour
	{
		JointMotor2D _motor;
		public bool useMotor;

		// Setting the motor switches it on, as in Unity.
		public JointMotor2D motor { get { return _motor; } set { _motor = value; useMotor = true; } }
		public float jointSpeed { get { return useMotor ? _motor.motorSpeed : 0f; } }
	}

	public class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D(string name) { this.name = name; }
	}

	public abstract class Collider2D : Behaviour
	{
		public PhysicsMaterial2D sharedMaterial;

		internal abstract bool Overlaps(Vector2 point, float radius);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool Overlaps(Vector2 point, float r)
		{
			Vector3 centre = transform.position;
			return new Vector2(point.x - centre.x, point.y - centre.y).magnitude <= radius + r;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override bool Overlaps(Vector2 point, float r)
		{
			// The box is tested axis-aligned about the transform's position, ignoring rotation,
			// scale and offset, which Unity's BoxCollider2D follows.
			Vector3 centre = transform.position;
			float dx = System.Math.Max(System.Math.Abs(point.x - centre.x) - size.x / 2f, 0f);
			float dy = System.Math.Max(System.Math.Abs(point.y - centre.y) - size.y / 2f, 0f);
			return new Vector2(dx, dy).magnitude <= r;
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public override string ToString() { return value.ToString(); }
	}

	public static class Physics2D
	{
		// The first enabled collider on a masked layer within radius of point, or null.
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (Collider2D c in go.GetComponents<Collider2D>())
						if (c.enabled && c.Overlaps(point, radius)) return c;
			return null;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Vector2 relativeVelocity;
	}

	// An orthographic camera looking along z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		public static Camera main
		{
			get
			{
				GameObject go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>());
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Animator : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Nothing is played, so isPlaying stays true until Stop, whereas in Unity it turns false
		/// once the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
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
		public float fillAmount = 1f;
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
	}
}
