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
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
	}
	public class Sprite : Object { }
	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static int PropertyToID(string name)
		{
			// Ids are counted from 1 in order of first request, not the engine's numbers: the
			// first name asked for gets 1 and the next new one gets 2. NameOf maps an id back to
			// its name, because Material keys its values by name.
			if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
			return id;
		}
		internal static string NameOf(int id) { foreach (var p in ids) if (p.Value == id) return p.Key; return id.ToString(); }
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.values) values[p.Key] = p.Value; }
		T Get<T>(string n, T d) => values.TryGetValue(n, out var v) && v is T t ? t : d;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetFloat(string n, float v) => values[n] = v;
		public void SetFloat(int id, float v) => SetFloat(Shader.NameOf(id), v);
		public float GetFloat(string n) => Get(n, 0f);
		public float GetFloat(int id) => GetFloat(Shader.NameOf(id));
		public void SetInt(string n, int v) => values[n] = (float)v;
		public void SetColor(string n, Color v) => values[n] = v;
		public void SetColor(int id, Color v) => SetColor(Shader.NameOf(id), v);
		public Color GetColor(string n) => Get(n, Color.white);
		public Color GetColor(int id) => GetColor(Shader.NameOf(id));
		public void SetVector(string n, Vector4 v) => values[n] = v;
		public void SetVector(int id, Vector4 v) => SetVector(Shader.NameOf(id), v);
		public void SetTexture(string n, Texture t) => values[n] = t;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => shared = new[] { value }; }
		public Material[] sharedMaterials { get => shared; set => shared = value; }
		// The engine hands each renderer its own copy of a shared material on first access.
		public Material material
		{
			get { if (shared.Length > 0 && !instanced) { shared[0] = new Material(shared[0]); instanced = true; } return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
		bool instanced;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public SpriteMaskInteraction maskInteraction;
		public Vector2 size = Vector2.one;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); }
	public class Cloth : Component { public bool enabled = true; public Vector3 externalAcceleration, randomAcceleration; }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Any Camera found is returned, where the engine returns the first enabled camera tagged
		/// MainCamera, or null.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();
		public Color backgroundColor = Color.black;
		/// <summary>
		/// Uses a fixed 100 pixels per unit around the screen centre and ignores the camera's
		/// position, rotation and projection. With an 800 pixel wide screen, world x 1 gives screen
		/// x 1 * 100 + 400 = 500.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + Screen.width / 2f, p.y * 100 + Screen.height / 2f, p.z);
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, p.z);
	}
	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public class Collider2D : Behaviour { }
	public enum SimulationMode2D { FixedUpdate, Update, Script }
	public static class Physics2D
	{
		public static SimulationMode2D simulationMode;
		/// <summary>
		/// Steps nothing and reports true, where the engine would advance 2D physics by the step.
		/// </summary>
		public static bool Simulate(float step) => true;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public int shortNameHash => Animator.StringToHash(state ?? "");
	}
	/// <summary>Holds the state it was told to play and the triggers set; animates nothing.</summary>
	public class Animator : Behaviour
	{
		public readonly HashSet<string> triggers = new HashSet<string>();
		static readonly Dictionary<int, string> hashed = new Dictionary<int, string>();
		public string currentState = "";
		public static int StringToHash(string name) { int h = name.GetHashCode(); hashed[h] = name; return h; }
		public void Play(string stateName) { currentState = stateName; }
		public void Play(int stateNameHash) => Play(hashed.TryGetValue(stateNameHash, out var n) ? n : stateNameHash.ToString());
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = currentState };
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { isPlaying = false; }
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
		bool playing, paused;
		float endAt;
		public AudioClip lastOneShot;
		/// <summary>
		/// Ends by game time: a 1 second clip played at time 2 reports playing until time 3 unless
		/// it loops. Pitch does not change that length here.
		/// </summary>
		public bool isPlaying => playing && (loop || Time.time < endAt);
		public void Play() { playing = true; paused = false; endAt = Time.time + (clip != null ? clip.length : 0f); }
		/// <summary>
		/// The delay is ignored and play starts at once.
		/// </summary>
		public void Play(ulong delay) => Play();
		public void Stop() { playing = paused = false; }
		public void Pause() { paused |= playing; playing = false; }
		/// <summary>Resumes a paused source only; one never played or stopped stays silent.</summary>
		public void UnPause() { playing |= paused; paused = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
		/// <summary>
		/// Only the clip is recorded; nothing is heard and the volume scale is dropped.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
	}

	public static class ScreenCapture
	{
		/// <summary>Writes a blank PNG of the screen size times the factor.</summary>
		public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
		public static void CaptureScreenshot(string filename, int superSize)
		{
			// A factor below 1 counts as 1.
			int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Directory.GetCurrentDirectory(), filename);
			// The image is blank, not the rendered frame the engine would capture.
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
		/// <summary>
		/// Every name is accepted and true is returned, where the engine returns false for a
		/// parameter that is not exposed.
		/// </summary>
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			// Each sub path asked for gets one group, made on first request and reused after,
			// whatever the name.
			if (!groups.TryGetValue(subPath, out var g)) groups[subPath] = g = new AudioMixerGroup { name = subPath, audioMixer = this };
			return new[] { g };
		}
	}
}
