// Stand-in for Unity 4's UnityEngine (engine not available here): rigid bodies, colliders, joints, physic materials, collisions and Physics queries (velocities are integrated; no gravity, no collisions).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, freezeRotation;
		public int solverIterationCount = 6;

		// Velocity change a force gives in one fixed step, per ForceMode.
		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				case ForceMode.VelocityChange: return f;
				default: return f / mass * Time.fixedDeltaTime;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }
		// Torque turns into angular velocity with the mass standing in for the inertia tensor.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic && !freezeRotation) angularVelocity += Change(torque, mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
	}

	public struct JointLimits { public float min, max; }
	public struct SoftJointLimit { public float spring, damper; }

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right;
		public float breakForce = float.PositiveInfinity;
	}

	public class HingeJoint : Joint
	{
		public JointLimits limits;
		public bool useLimits;
		bool restTaken;
		Quaternion rest;

		Quaternion Relative { get { return Quaternion.Inverse(connectedBody != null ? connectedBody.transform.rotation : Quaternion.identity) * transform.rotation; } }

		// Degrees turned about the joint axis since the angle was first read.
		public float angle
		{
			get
			{
				if (!restTaken) { rest = Relative; restTaken = true; }
				Quaternion d = Quaternion.Inverse(rest) * Relative;
				Vector3 a = axis.normalized;
				float deg = 2f * Mathf.Atan2(d.x * a.x + d.y * a.y + d.z * a.z, d.w) * Mathf.Rad2Deg;
				return deg > 180f ? deg - 360f : deg < -180f ? deg + 360f : deg;
			}
		}
	}

	public class SpringJoint : Joint { }

	public class CharacterJoint : Joint
	{
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit;
	}

	public class ConfigurableJoint : Joint
	{
		public SoftJointLimit linearLimit;
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f;
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public Vector3 velocity;

		// Plain motion, no gravity and no collisions. With no ground geometry, a move that does not rise
		// counts as one on the ground, which it touches (OnControllerColliderHit).
		public void Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			isGrounded = motion.y <= 0f;
			if (isGrounded) SendMessage("OnControllerColliderHit", new ControllerColliderHit(), SendMessageOptions.DontRequireReceiver);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	// Built by the host and sent with SendMessage("OnCollisionEnter", collision) and the like.
	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity, impactForceSum;
	}

	public class ControllerColliderHit { }

	public static class Physics
	{
		// The nearest enabled collider of an active object that the ray enters within the distance; each
		// collider is a box at its position, as large as its object's scale (rotation ignored). A ray
		// that starts inside a collider does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = default(RaycastHit);
			direction = direction.normalized;
			float best = distance;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				var c = (Collider)o;
				if (!c.enabled) continue;
				Vector3 size = Vector3.one;
				for (Transform t = c.transform; t != null; t = t.parent) size = Vector3.Scale(size, t.localScale);
				Vector3 p = c.transform.position;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float half = Mathf.Abs(size[i]) / 2f;
					float lo = (p[i] - half - origin[i]) / direction[i], hi = (p[i] + half - origin[i]) / direction[i];
					if (float.IsNaN(lo) || float.IsNaN(hi)) { lo = float.NegativeInfinity; hi = float.PositiveInfinity; }   // parallel and within the slab
					near = Mathf.Max(near, Mathf.Min(lo, hi));
					far = Mathf.Min(far, Mathf.Max(lo, hi));
				}
				if (near < 0f || near > far || near > best) continue;
				best = near;
				hitInfo.collider = c;
				hitInfo.distance = near;
				hitInfo.point = origin + direction * near;
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }

		// Enabled colliders on active objects whose position lies within the radius.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				var c = (Collider)o;
				if (c.enabled && (c.transform.position - position).sqrMagnitude <= radius * radius)
					found.Add(c);
			}
			return found.ToArray();
		}

		// One fixed step: every non-kinematic body on an active object moves by its velocity and
		// turns by its angular velocity (radians per second, world axes).
		internal static void Step(float dt)
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				var rb = (Rigidbody)o;
				if (rb.isKinematic) continue;
				Transform t = rb.transform;
				t.position += rb.velocity * dt;
				float w = rb.angularVelocity.magnitude;
				if (w > 0f && !rb.freezeRotation)
					t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity / w) * t.rotation;
			}
		}
	}
}
