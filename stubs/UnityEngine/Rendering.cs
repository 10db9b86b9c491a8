// Stand-in for the Unity engine's rendering side: Renderer, Material, ParticleSystem, Animation, AudioClip, Texture (state only, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// State-only rendering types: settings are kept and nothing is drawn.
	/// </summary>
	public class Renderer : Component
	{
		private Material ownMaterial;

		public Renderer()
		{
			enabled = true;
			sortingLayerName = "Default";
		}

		public bool enabled { get; set; }

		public int sortingLayerID { get; set; }

		public string sortingLayerName { get; set; }

		public Material material
		{
			get
			{
				if ((object)ownMaterial == null)
				{
					ownMaterial = new Material();
				}
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}
	}

	public class Material : Object
	{
		public Material()
		{
			color = Color.white;
		}

		public Color color { get; set; }

		public Vector2 mainTextureOffset { get; set; }
	}

	public class ParticleSystem : Component
	{
		public ParticleSystem()
		{
			emissionRate = 10f;
			startColor = Color.white;
		}

		public float emissionRate { get; set; }

		public Color startColor { get; set; }
	}

	public sealed class AnimationState
	{
		internal AnimationState()
		{
			speed = 1f;
		}

		public float speed { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown name makes and keeps a new state with speed 1, unlike Unity, which returns
		/// null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					state = new AnimationState();
					states[name] = state;
				}
				return state;
			}
		}
	}

	public sealed class AudioClip : Object
	{
	}

	// No sound device here: the source keeps the clips it was asked to play, in order (host side).
	public sealed class AudioSource : Behaviour
	{
		public readonly System.Collections.Generic.List<AudioClip> Played = new System.Collections.Generic.List<AudioClip>();

		public void PlayOneShot(AudioClip clip)
		{
			Played.Add(clip);
		}
	}

	public class Texture : Object
	{
	}
}
