// Plain stand-in for the Unity engine: audio and animation that keep time, and renderers, cameras,
// materials, meshes, textures and GUI elements that keep state only (nothing is drawn or heard).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		private bool playing;
		private float startedAt;
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;

		/// <summary>A source plays until its clip's length has passed in real time, or until stopped when it loops.</summary>
		public bool isPlaying
		{
			get { return playing && clip && (loop || Host.realTime - startedAt < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Host.realTime;
		}

		public void Pause() { playing = false; }

		public void Stop() { playing = false; }

		internal override void EngineAwake()
		{
			if (playOnAwake && enabled) Play();
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length, wrapMode = clip.wrapMode };
			if (this.clip == null) this.clip = clip;
		}

		public bool isPlaying
		{
			get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			Stop();
			s.enabled = true;
			return true;
		}

		// Cross-fading is not blended: the new clip simply takes over.
		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.enabled = false;
				s.time = 0;
			}
		}

		/// <summary>A Once or Default clip stops after its length; Loop, PingPong and ClampForever play until stopped.</summary>
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && s.time >= s.length)
				{
					s.enabled = false;
					s.time = 0;
				}
			}
		}

		internal override void Copied()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
				copy[pair.Key] = new AnimationState { name = pair.Value.name, length = pair.Value.length, wrapMode = pair.Value.wrapMode };
			states = copy;
		}
	}

	public class Texture : Object
	{
		private int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		/// <summary>
		/// SetColor only fills the colors table, so SetColor with "_Color" leaves the color field
		/// unchanged in this stub; in Unity, color reads and writes the "_Color" property, so the
		/// two always agree.
		/// </summary>
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void Copied()
		{
			Material copy = (Material)Object.Instantiate(material);
			material = copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Color startColor, endColor;
		public Vector3[] positions = new Vector3[0];

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Projector : Behaviour
	{
		public float orthographicSize = 1;
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera") return c;
				}
				return null;
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public int emitted;

		public void Emit() { emitted++; }
	}

	public class Mesh : Object
	{
		private Vector3[] vertexList = new Vector3[0];
		private Vector2[] uvList = new Vector2[0];

		public Vector3[] vertices { get { return (Vector3[])vertexList.Clone(); } set { vertexList = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvList.Clone(); } set { uvList = (Vector2[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		private bool ownMesh;
		public Mesh sharedMesh;

		/// <summary>The filter's own copy of its shared mesh, made on first use.</summary>
		public Mesh mesh
		{
			get
			{
				if (!ownMesh && sharedMesh != null)
				{
					sharedMesh = (Mesh)Object.Instantiate(sharedMesh);
					ownMesh = true;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; ownMesh = true; }
		}

		internal override void Copied() { ownMesh = false; }
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
	}
}
