// Stand-in for the Unity engine (not Unity's code): the components that the scripts hold, with only
// the members they call. No physics engine, renderer or mixer stands behind them.
using System;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public float mass = 1f;
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
	}

	public class AudioClip : Object { }

	/// <summary>The stand-in's speaker: a line on standard output for each sound.</summary>
	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
	}

	public class Material : Object { }

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class TextMesh : Component {
		public string text;
		public Color color;
	}

	public class Collider : Component { }
	public class CharacterController : Collider { }
	public class ParticleSystem : Component { }
	public class Animator : Component { }
	public class Camera : Component { }
	public class RectTransform : Transform { }

	public struct AnimatorStateInfo { }
	public struct AnimatorTransitionInfo { }
	public struct RaycastHit { }
}
