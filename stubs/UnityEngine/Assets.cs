// Stand-in for the engine's (UnityEngine) rendering, audio, animation and physics members: they hold
// their values and draw, sound or simulate nothing.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 4, height = 4;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public void Apply() { }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}
	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
		public Rect rect => new Rect(0, 0, texture.width, texture.height);
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(texture.width / 100f, texture.height / 100f, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}
	[Serializable]
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 size { get => extents * 2; set => extents = value / 2; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
			return id;
		}
		internal static string NameOf(int id) { foreach (var p in ids) if (p.Value == id) return p.Key; return id.ToString(); }
		public static Shader Find(string name) => new Shader { name = name };
		public static void SetGlobalFloat(string name, float value) => globals[name] = value;
		public static void SetGlobalVector(string name, Vector4 value) => globals[name] = value;
		public static void SetGlobalColor(string name, Color value) => globals[name] = value;
		public static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.values) values[p.Key] = p.Value; }
		T Get<T>(string n, T d) => values.TryGetValue(n, out var v) && v is T t ? t : d;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public bool HasProperty(string n) => values.ContainsKey(n);
		public void SetFloat(string n, float v) => values[n] = v;
		public void SetFloat(int id, float v) => SetFloat(Shader.NameOf(id), v);
		public float GetFloat(string n) => Get(n, 0f);
		public float GetFloat(int id) => GetFloat(Shader.NameOf(id));
		public void SetInt(string n, int v) => values[n] = (float)v;
		public int GetInt(string n) => (int)GetFloat(n);
		public void SetColor(string n, Color v) => values[n] = v;
		public void SetColor(int id, Color v) => SetColor(Shader.NameOf(id), v);
		public Color GetColor(string n) => Get(n, Color.white);
		public Color GetColor(int id) => GetColor(Shader.NameOf(id));
		public void SetVector(string n, Vector4 v) => values[n] = v;
		public void SetVector(int id, Vector4 v) => SetVector(Shader.NameOf(id), v);
		public Vector4 GetVector(string n) => Get(n, Vector4.zero);
		public Vector4 GetVector(int id) => GetVector(Shader.NameOf(id));
		public void SetTexture(string n, Texture t) => values[n] = t;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void EnableKeyword(string k) => values["keyword:" + k] = true;
		public void DisableKeyword(string k) => values.Remove("keyword:" + k);
		public bool IsKeywordEnabled(string k) => values.ContainsKey("keyword:" + k);
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public ShadowCastingMode shadowCastingMode;
		public bool receiveShadows;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds => new Bounds(transform.position, Vector3.one);
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => shared = new[] { value }; }
		public Material[] sharedMaterials { get => shared; set => shared = value; }
		// The engine hands each renderer its own copy of a shared material on first access.
		public Material material
		{
			get { if (shared.Length > 0 && !instanced) { shared[0] = new Material(shared[0]); instanced = true; } return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
		bool instanced;
		public Material[] materials { get => shared; set => shared = value; }
		public void GetPropertyBlock(MaterialPropertyBlock block) { }
		public void SetPropertyBlock(MaterialPropertyBlock block) { }
	}
	public class MaterialPropertyBlock
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetFloat(string n, float v) => values[n] = v;
		public void SetColor(string n, Color v) => values[n] = v;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public SpriteMaskInteraction maskInteraction;
		public Vector2 size = Vector2.one;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		public int positionCount;
		public float startWidth, endWidth;
		public Color startColor, endColor;
		readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public void SetPosition(int i, Vector3 p) => positions[i] = p;
		public Vector3 GetPosition(int i) => positions.TryGetValue(i, out var p) ? p : Vector3.zero;
	}
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Bounds bounds;
	}
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); public Mesh sharedMesh; }
	public class Cloth : Component { public bool enabled = true; public Vector3 externalAcceleration, randomAcceleration; }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
	public class Camera : Behaviour
	{
		public static Camera main => FindObjectOfType<Camera>();
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool orthographic;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags;
		public DepthTextureMode depthTextureMode;
		public int cullingMask = -1;
		public float depth;
		public RenderTexture targetTexture;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + Screen.width / 2f, p.y * 100 + Screen.height / 2f, p.z);
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, p.z);
		public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), transform.forward);
	}
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public Color color = Color.white;
		public LightType type;
	}
	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity, fogStartDistance, fogEndDistance;
		public static Color ambientLight;
		public static Material skybox;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds => new Bounds(transform.position, Vector3.one);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class MeshCollider : Collider { public Mesh sharedMesh; }
	public class Collider2D : Behaviour { public bool isTrigger; }
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; public Vector2 offset; }
	public class Rigidbody : Component { public bool isKinematic; public Vector3 velocity; }
	public struct RaycastHit { public Collider collider; public Transform transform; public Vector3 point; }
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default; return false; }
	}
	public enum SimulationMode2D { FixedUpdate, Update, Script }
	public static class Physics2D
	{
		public static SimulationMode2D simulationMode;
		public static bool Simulate(float step) => true;
	}

	public class AnimationClip : Object { public float length = 1f; }
	public struct AnimatorStateInfo
	{
		internal string state;
		internal float time;
		public bool IsName(string name) => state == name;
		public float normalizedTime => time;
		public float length => 1f;
		public int shortNameHash => Animator.StringToHash(state ?? "");
	}
	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
	/// <summary>Holds the state it was told to play and the triggers set; animates nothing.</summary>
	public class Animator : Behaviour
	{
		public readonly HashSet<string> triggers = new HashSet<string>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string currentState = "";
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		static readonly Dictionary<int, string> hashed = new Dictionary<int, string>();
		public static int StringToHash(string name) { int h = name.GetHashCode(); hashed[h] = name; return h; }
		public void Play(string stateName) { currentState = stateName; }
		public void Play(int stateNameHash) => Play(hashed.TryGetValue(stateNameHash, out var n) ? n : stateNameHash.ToString());
		public void Play(string stateName, int layer) => Play(stateName);
		public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
		public void CrossFade(string stateName, float duration) => Play(stateName);
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void SetBool(string name, bool v) => parameters[name] = v;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
		public void SetFloat(string name, float v) => parameters[name] = v;
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0f;
		public void SetInteger(string name, int v) => parameters[name] = v;
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = currentState };
	}
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying;
		public string playing;
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string name) { playing = name; isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isEmitting => isPlaying;
		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
		internal float rate = 10f, simulationSpeed = 1f;
		internal Color startColor = Color.white;
		internal bool loop = true;
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) => Play();
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) => Stop();
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop();
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxGradient startColor { get => new MinMaxGradient(ps.startColor); set => ps.startColor = value.color; }
			public float simulationSpeed { get => ps.simulationSpeed; set => ps.simulationSpeed = value; }
			public bool loop { get => ps.loop; set => ps.loop = value; }
		}
		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get => ps.isPlaying; set { if (value) ps.Play(); else ps.Stop(); } }
			public MinMaxCurve rateOverTime { get => new MinMaxCurve(ps.rate); set => ps.rate = value.constant; }
		}
		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public static implicit operator MinMaxCurve(float v) => new MinMaxCurve(v);
		}
		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
			public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public int samples = 44100, frequency = 44100, channels = 2;
	}
	/// <summary>Holds what it plays and for how long; sounds nothing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, panStereo;
		public bool loop, playOnAwake = true, mute, spatialize;
		public float spread;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public float time;
		bool playing;
		float endAt;
		public AudioClip lastOneShot;
		public bool isPlaying => playing && (loop || Time.time < endAt);
		public void Play() { playing = true; endAt = Time.time + (clip != null ? clip.length : 0f); }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { playing = true; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
	}
	public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

	public static class ScreenCapture
	{
		/// <summary>Writes a blank PNG of the screen size times the factor.</summary>
		public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Directory.GetCurrentDirectory(), filename);
			File.WriteAllBytes(path, Png.Blank(w, h));
		}
	}

	static class Png
	{
		internal static byte[] Blank(int w, int h)
		{
			var raw = new MemoryStream();
			var row = new byte[1 + w * 3];
			for (int y = 0; y < h; y++) raw.Write(row, 0, row.Length);
			var z = new MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true))
				raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new MemoryStream();
			WriteInt(ihdr, w); WriteInt(ihdr, h);
			ihdr.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", ihdr.ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			var td = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(td, 0);
			data.CopyTo(td, 4);
			s.Write(td, 0, td.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in td)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
	/// <summary>Holds its sorting values; draws nothing.</summary>
	public class SortingGroup : Behaviour
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { public AudioMixer audioMixer; }
	/// <summary>Holds its exposed parameters: SetFloat is read back by GetFloat.</summary>
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		readonly Dictionary<string, AudioMixerGroup> groups = new Dictionary<string, AudioMixerGroup>();
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
		public bool ClearFloat(string name) => parameters.Remove(name);
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			if (!groups.TryGetValue(subPath, out var g)) groups[subPath] = g = new AudioMixerGroup { name = subPath, audioMixer = this };
			return new[] { g };
		}
	}
}
