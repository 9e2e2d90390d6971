// Stand-in for the Unity engine: assets, camera, physics, rendering, animation, audio, particles and the
// phone's Java bridge. No renderer, physics engine or audio output: plain holders of the state the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The assets the build ships under Resources/: the views and blank placeholders; a missing path finds nothing, as in Unity.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset()
		{
			loaded.Clear();
		}

		/// <summary>
		/// The asset the build ships for the path (Resources/PATH.prefab beside the program), built once, outside the
		/// scene as a prefab is (see View); a sound (Resources/PATH.ogg, a blank placeholder) gives an empty AudioClip;
		/// null where none ships, as in Unity.
		/// </summary>
		public static Object Load(string path)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (System.IO.File.Exists(file + ".prefab"))
					asset = View.Build(name, System.IO.File.ReadAllLines(file + ".prefab"));
				else if (System.IO.File.Exists(file + ".ogg"))
					asset = new AudioClip { name = name };
				loaded[path] = asset;
			}
			return asset;
		}

		public static T LoadAssetAtPath<T>(string assetPath) where T : Object
		{
			return null;
		}

		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>A bundle of assets; this build has no bundle files, so it holds no assets.</summary>
	public class AssetBundle : Object
	{
		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			return new AssetBundleRequest(null);
		}
	}

	/// <summary>A finished load; a coroutine yielding it resumes on the next frame.</summary>
	public class AssetBundleRequest
	{
		readonly Object m_asset;

		internal AssetBundleRequest(Object asset)
		{
			m_asset = asset;
		}

		public Object asset { get { return m_asset; } }
	}

	/// <summary>A pinhole camera (60° vertical field of view, the screen's aspect) for the point conversions.</summary>
	public class Camera : Behaviour
	{
		float m_fieldOfView = 60f;
		float m_nearClipPlane = 0.3f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Scene.objects.ToArray())
				{
					if (go.m_destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					foreach (Component c in go.m_components)
						if (c is Camera cam && !cam.m_destroyed && cam.enabled) return cam;
				}
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(m_fieldOfView * Math.PI / 360.0); } }
		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
			Vector3 dir = transform.rotation * local;
			return new Ray(transform.position + dir * m_nearClipPlane, dir);
		}

		/// <summary>x and y from 0 to 1 across the view, z the distance along the camera's forward axis.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(local.z) < 1e-6f) return new Vector3(0.5f, 0.5f, local.z);
			float vx = (local.x / (local.z * TanHalf * Aspect) + 1f) * 0.5f;
			float vy = (local.y / (local.z * TanHalf) + 1f) * 0.5f;
			return new Vector3(vx, vy, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x * 2f - 1f) * TanHalf * Aspect * position.z, (position.y * 2f - 1f) * TanHalf * position.z, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
	}

	public class Rigidbody : Component
	{
	}

	public class Renderer : Component
	{
		Material m_material;
		bool m_ownMaterial;

		public bool enabled { get; set; } = true;

		/// <summary>This renderer's own material: the shared one is copied on first use, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!m_ownMaterial)
				{
					Material own = (object)m_material == null ? new Material("") : (Material)m_material.CloneAsset();
					if ((object)m_material != null) own.name = m_material.name + " (Instance)";
					m_material = own;
					m_ownMaterial = true;
				}
				return m_material;
			}
			set
			{
				m_material = value;
				m_ownMaterial = true;
			}
		}

		public Material sharedMaterial
		{
			get
			{
				if ((object)m_material == null) m_material = new Material("");
				return m_material;
			}
		}

		internal override void OnCloned()
		{
			m_ownMaterial = false;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Shader m_shader = new Shader();

		/// <summary>A material made from shader source (Unity 4).</summary>
		public Material(string contents)
		{
		}

		public Shader shader { get { return m_shader; } }

		public Color color
		{
			get
			{
				Color c;
				return colors.TryGetValue("_Color", out c) ? c : Color.white;
			}
			set { colors["_Color"] = value; }
		}

		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		/// <summary>Would select the shader pass for drawing; there is nothing to draw with.</summary>
		public bool SetPass(int pass)
		{
			return true;
		}

		internal override Object CloneAsset()
		{
			Material m = (Material)base.CloneAsset();
			m.colors = new Dictionary<string, Color>(colors);
			m.floats = new Dictionary<string, float>(floats);
			m.textures = new Dictionary<string, Texture>(textures);
			return m;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	/// <summary>Holds a mesh; one is made, empty, when first asked for.</summary>
	public class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh mesh
		{
			get
			{
				if ((object)m_mesh == null) m_mesh = new Mesh();
				return m_mesh;
			}
		}

		public Mesh sharedMesh { get { return mesh; } }
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
	}

	public class Texture : Object
	{
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		readonly int m_width, m_height;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
			pixels[y * m_width + x] = color;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		/// <summary>Would upload the pixels to the graphics card; there is none.</summary>
		public void Apply()
		{
		}

		internal override Object CloneAsset()
		{
			Texture2D t = (Texture2D)base.CloneAsset();
			t.pixels = (Color[])pixels.Clone();
			return t;
		}
	}

	/// <summary>Immediate-mode drawing; there is no screen, so the calls draw nothing.</summary>
	public static class GL
	{
		public const int LINES = 1;
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	/// <summary>Immediate-mode GUI; there is no screen, so the calls draw nothing.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}

	public class AnimationClip : Object
	{
		/// <summary>Seconds; no clip data ships, so a clip is empty.</summary>
		public float length { get { return 0f; } }
	}

	public class AnimationState
	{
		internal readonly AnimationClip m_clip;

		internal AnimationState(AnimationClip clip)
		{
			m_clip = clip;
		}

		public float speed { get; set; } = 1f;
	}

	/// <summary>
	/// Keeps the named states (made when first named, since no clip data ships).
	/// </summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		AnimationState State(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				AnimationClip clip = new AnimationClip();
				clip.name = name;
				s = new AnimationState(clip);
				states[name] = s;
			}
			return s;
		}

		public AnimationState this[string name] { get { return State(name); } }

		public AnimationClip GetClip(string name)
		{
			return State(name).m_clip;
		}

		/// <summary>Plays the default animation; false when no animation has been named.</summary>
		public bool Play()
		{
			return states.Count > 0;
		}

		public bool Play(string animation)
		{
			State(animation);
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void Stop()
		{
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states)
				copy[kv.Key] = new AnimationState(kv.Value.m_clip) { speed = kv.Value.speed };
			states = copy;
		}
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName)
		{
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; no sound data ships, so a clip is empty.</summary>
		public float length { get { return 0f; } }
	}

	/// <summary>Holds what would play; there is no audio output.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	/// <summary>An object on the phone's Java side. There is no Java here: calls do nothing.</summary>
	public class AndroidJavaObject
	{
		internal readonly string m_className;

		internal AndroidJavaObject(string className)
		{
			m_className = className;
		}

		/// <summary>The phone's Java side is not here: the call is only logged.</summary>
		public void Call(string methodName, params object[] args)
		{
			Debug.Log("java " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		/// <summary>A static field; a Java object field gives a stand-in object of its own, other types their default.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
