// Stand-in for UnityEngine's camera, drawing and sound: there is no renderer and no audio device, so
// materials, shader globals, textures, canvases, animator parameters, particle modules and audio sources
// store what the scripts set; the camera's rays and screen points use real perspective maths, and an
// audio source plays for its clip's length.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				return Runtime.GameObjects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		float HalfHeight { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float x = (pos.x / Screen.width * 2 - 1) * HalfHeight * aspect;
			float y = (pos.y / Screen.height * 2 - 1) * HalfHeight;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = (p.x / (p.z * HalfHeight * aspect) + 1) * 0.5f * Screen.width;
			float y = (p.y / (p.z * HalfHeight) + 1) * 0.5f * Screen.height;
			return new Vector3(x, y, p.z);
		}
	}

	public class Shader : Object
	{
		static Dictionary<string, float> globals = new Dictionary<string, float>();

		/// <summary>
		/// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> properties = new Dictionary<string, object>();
		HashSet<string> keywords = new HashSet<string>();

		public Material(Shader shader) { this.shader = shader; name = string.Empty; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
			keywords = new HashSet<string>(source.keywords);
		}

		T Get<T>(string name) { return properties.TryGetValue(name, out object v) ? (T)v : default(T); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public Color GetColor(string name) { return Get<Color>(name); }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST"] = value; }
		public void EnableKeyword(string keyword) { keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		bool instanced;

		/// <summary>The renderer's own copy of its material, made on first read.</summary>
		public Material material
		{
			get
			{
				if (!instanced)
				{
					mat = mat == null ? new Material((Shader)null) : new Material(mat) { name = mat.name + " (Instance)" };
					instanced = true;
				}
				return mat;
			}
			set
			{
				mat = value;
				instanced = true;
			}
		}

		public Material sharedMaterial
		{
			get { return mat; }
			set
			{
				mat = value;
				instanced = false;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
		public void Release() { }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The texture, rect and pivot are ignored, where Unity builds the sprite from them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = string.Empty }; }
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class CanvasGroup : Behaviour
	{
		float alphaField = 1;
		public bool interactable = true;

		public float alpha { get { return alphaField; } set { alphaField = Mathf.Clamp01(value); } }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		/// <summary>
		/// Parameters are only stored; unlike Unity, no state machine reads them.
		/// </summary>
		public void SetBool(string name, bool value) { parameters[name] = value; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startedAt;
		float offset;

		float Elapsed { get { return Time.unscaledTime - startedAt + offset; } }

		/// <summary>
		/// Playback is timed by Time.unscaledTime alone, and there is no Stop or Pause. Once
		/// played, a looping source stays playing for good, and a non-looping one plays until its
		/// clip's length has passed.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null && (loop || Elapsed < clip.length); } }

		public float time
		{
			get { return isPlaying ? (loop ? Elapsed % clip.length : Elapsed) : offset; }
			set
			{
				offset = value;
				startedAt = Time.unscaledTime;
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.unscaledTime;
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant;
			public float constantMax { get { return constant; } set { constant = value; } }
			public static implicit operator MinMaxCurve(float value) { return new MinMaxCurve { constant = value }; }
		}

		public struct MinMaxGradient
		{
			public Gradient gradient;
			public static implicit operator MinMaxGradient(Gradient value) { return new MinMaxGradient { gradient = value }; }
		}

		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
			public float startSize;
			public Color32 startColor;
			public float angularVelocity;
		}

		public struct MainModule
		{
			internal ParticleSystem ps;
			public MinMaxCurve startSize { get { return ps.startSize; } set { ps.startSize = value; } }
			public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
			public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value; } }
			public float startSizeMultiplier { get { return ps.startSize.constant; } set { ps.startSize.constant = value; } }
			public float startSpeedMultiplier { get { return ps.startSpeed.constant; } set { ps.startSpeed.constant = value; } }
		}

		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public MinMaxCurve rateOverTime { get { return ps.rateOverTime; } set { ps.rateOverTime = value; } }
			public MinMaxCurve rateOverDistance { get { return ps.rateOverDistance; } set { ps.rateOverDistance = value; } }
			public float rateOverTimeMultiplier { get { return ps.rateOverTime.constant; } set { ps.rateOverTime.constant = value; } }
		}

		public struct NoiseModule
		{
			internal ParticleSystem ps;
			public MinMaxCurve strength { get { return ps.noiseStrength; } set { ps.noiseStrength = value; } }
		}

		public struct ColorOverLifetimeModule
		{
			internal ParticleSystem ps;
			public MinMaxGradient color { get { return ps.lifetimeColor; } set { ps.lifetimeColor = value; } }
		}

		public struct VelocityOverLifetimeModule
		{
			internal ParticleSystem ps;
			public MinMaxCurve y { get { return ps.velocityY; } set { ps.velocityY = value; } }
		}

		MinMaxCurve startSize, startLifetime, startSpeed, rateOverTime, rateOverDistance, noiseStrength, velocityY;
		MinMaxGradient lifetimeColor;
		Particle[] particles = new Particle[0];

		public float time;

		public MainModule main { get { return new MainModule { ps = this }; } }
		public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
		public NoiseModule noise { get { return new NoiseModule { ps = this }; } }
		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule { ps = this }; } }
		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { ps = this }; } }

		public void SetParticles(Particle[] values, int size) { particles = values.Take(size).ToArray(); }
	}
}
