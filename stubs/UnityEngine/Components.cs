// Stand-in for the Unity engine's physics, renderer, audio and animation (version 4 API), not
// Unity's code. Physics is a small sphere simulation; the renderer, audio and animation only keep
// their state for the host and tests to read. Social is the plain stand-in of the sign-in and
// leaderboard service: it prints what it is asked and keeps it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		internal Vector3 force;
		public void AddForce(Vector3 force) { this.force += force; }
	}

	// Every collider is a sphere of this radius around its object.
	public class Collider : Component {
		public bool isTrigger;
		public float radius = 0.5f;
		internal Rigidbody attachedRigidbody {
			get {
				for (var t = transform; t != null; t = t.parent) {
					var body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		// The nearest collider hit within maxDistance, leaving out those the ray starts inside.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			bool found = false;
			foreach (var c in Object.FindObjectsOfType<Collider>()) {
				Vector3 toCenter = c.transform.position - ray.origin;
				float r2 = c.radius * c.radius, along = Vector3.Dot(toCenter, ray.direction);
				float off2 = toCenter.sqrMagnitude - along * along;
				if (toCenter.sqrMagnitude <= r2 || along < 0 || off2 > r2) continue;
				float distance = along - Mathf.Sqrt(r2 - off2);
				if (distance <= maxDistance) { maxDistance = distance; found = true; hit = new RaycastHit { collider = c, distance = distance }; }
			}
			return found;
		}

		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) {
				if (!rb.isKinematic) {
					rb.velocity += (rb.force / rb.mass + (rb.useGravity ? gravity : Vector3.zero)) * dt;
					rb.velocity *= Mathf.Max(0, 1 - rb.drag * dt);
					rb.transform.position += rb.velocity * dt;
				}
				rb.force = Vector3.zero;
			}
			var colliders = Object.FindObjectsOfType<Collider>();
			var now = new HashSet<Tuple<Collider, Collider>>();
			var entered = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Two solid colliders are skipped here, so nothing pushes them apart and no
					// OnCollisionEnter is sent, unlike Unity, which resolves solid contacts.
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
					var body = a.attachedRigidbody;
					if (body != null && body == b.attachedRigidbody) continue;
					float r = a.radius + b.radius;
					// Pairs meet here even when neither side has a Rigidbody, while Unity reports
					// a trigger contact only if one side has one.
					if ((a.transform.position - b.transform.position).sqrMagnitude > r * r) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			// touching is kept only to find new pairs. No OnTriggerStay or OnTriggerExit is ever
			// sent, unlike Unity.
			touching = now;
			// Destroy waits for the frame's end, so both sides are still there for both messages.
			foreach (var pair in entered) {
				Engine.Send(pair.Item1.gameObject, "OnTriggerEnter", false, pair.Item2);
				Engine.Send(pair.Item2.gameObject, "OnTriggerEnter", false, pair.Item1);
			}
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public Ray ScreenPointToRay(Vector3 position) {
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			var dir = new Vector3((2 * position.x / Screen.width - 1) * h * aspect, (2 * position.y / Screen.height - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public class AnimationState {
		public float speed = 1;
	}

	// A state is made on first use, so any clip name plays.
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			// Unity's indexer gives null for a name without a clip; here a new state is made and
			// kept.
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(); return s; }
		}
		internal override void Cloned() { states = new Dictionary<string, AnimationState>(); }
	}

	public class Animator : Behaviour {
		public string playing;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
		Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();

		public void Play(string stateName) { playing = stateName; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { float v; return layerWeights.TryGetValue(layerIndex, out v) ? v : 0; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return ikPositions.TryGetValue(goal, out v) ? v : Vector3.zero; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikWeights[goal] = value; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { float v; return ikWeights.TryGetValue(goal, out v) ? v : 0; }
		internal override void Cloned() {
			floats = new Dictionary<string, float>(floats);
			layerWeights = new Dictionary<int, float>(layerWeights);
			ikPositions = new Dictionary<AvatarIKGoal, Vector3>(ikPositions);
			ikWeights = new Dictionary<AvatarIKGoal, float>(ikWeights);
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	// Remembers what it was last asked to play.
	public class AudioSource : Behaviour {
		public AudioClip clip, lastPlayed;
		public float volume = 1;
		public bool isPlaying;
		public int oneShots;
		/// <summary>
		/// isPlaying stays true after Play however long the clip is, unlike Unity, where it turns
		/// false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; oneShots++; }
	}

	public class ParticleSystem : Component {
		public float emissionRate;
	}

	public static class RenderSettings {
		public static Color ambientLight;
	}

	// A flat terrain at this height.
	public class Terrain : Behaviour {
		public float height;
		public float SampleHeight(Vector3 worldPosition) { return height; }
	}

	public class Shader : Object { }

	public class Material : Object {
		public Shader shader;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
	}

	public class RenderTexture : Object { }

	// The renderer's stand-in: Blit remembers the last copy.
	public static class Graphics {
		public static RenderTexture lastSource, lastDestination;
		public static Material lastMaterial;
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { lastSource = source; lastDestination = dest; lastMaterial = mat; }
	}

	public class AsyncOperation { }

	public static class Social {
		public static List<string> requests = new List<string>();
		public static void ReportScore(long score, string board, Action<bool> callback) {
			Ask("ReportScore " + score + " to " + board);
			// The callback runs at once with true, whatever the board, where Unity's callback
			// reports what the service answers.
			if (callback != null) callback(true);
		}
		public static void ShowLeaderboardUI() { Ask("ShowLeaderboardUI"); }
		static void Ask(string request) { requests.Add(request); Console.WriteLine("[leaderboard stand-in] " + request); }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	/// <summary>
	/// Unity names every key; here only None and Space exist, so Enum.Parse of any other key name
	/// in Program's key command throws ArgumentException.
	/// </summary>
	public enum KeyCode { None, Space }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
	public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Russian, Spanish, Unknown }
}
