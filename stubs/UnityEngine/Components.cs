// Stand-in for the Unity engine (UnityEngine.dll, Unity 4 API): the built-in components and
// assets the game's scripts use. Nothing is drawn or heard; each keeps the state the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CharacterController : Collider
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public int renderQueue = 2000;

		public Material() { }
		public Material(Material source) { name = source.name + " (Instance)"; renderQueue = source.renderQueue; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material m_material;

		// The renderer's own copy of the shared material, made on first read.
		public Material material
		{
			get
			{
				if (m_material == null)
				{
					m_material = new Material(sharedMaterial);
				}
				return m_material;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;

		public override string ToString() { return name + " at speed " + speed; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationState> states = new List<AnimationState>();
		// The clip playing, none before Play.
		public string playing;

		public AnimationState this[string name] { get { return states.Find(state => state.name == name); } }
		public bool isPlaying { get { return playing != null; } }

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName }); }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			if (this[animation] == null)
			{
				return false;
			}
			playing = animation;
			return true;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		// Every clip started, in order, for the host to tell what was heard.
		public static readonly List<AudioClip> started = new List<AudioClip>();

		public AudioClip clip;
		float m_endTime = float.MinValue;

		// True until the clip's length has passed.
		public bool isPlaying { get { return clip != null && Time.time < m_endTime; } }

		public void Play()
		{
			m_endTime = Time.time + clip.length;
			started.Add(clip);
		}
	}
}
