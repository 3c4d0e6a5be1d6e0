// Stand-in for the Unity engine (not Unity's code): built-in components, assets and UI widgets.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Camera.main picks the first enabled camera tagged MainCamera; this stub ignores tags
	/// and returns the first enabled camera of any kind.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)Array.Find(FindObjectsOfType(typeof(Camera)), c => ((Camera)c).enabled); } }

		// 100 pixels a unit, the screen's centre at the origin.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// The camera's own position and projection play no part here, unlike Unity.
			return new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, p.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class AudioClip : Object
	{
		internal readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Plays nothing aloud: it keeps what it plays, how loud, and for how long.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		float until = -1;

		public bool isPlaying { get { return Host.realTime < until; } }
		public void Play() { until = clip == null ? -1 : loop ? float.MaxValue : Host.realTime + clip.length / Math.Max(pitch, 0.01f); }
		public void Stop() { until = -1; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public bool Play() { return isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		Material own;

		// Each renderer gets its own copy of the material on first use, as in Unity.
		public Material material
		{
			get { return own ?? (own = new Material()); }
		}

		internal override void Cloned()
		{
			if (own != null) own = new Material { color = own.color, mainTexture = own.mainTexture };
		}
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) { this.width = width; this.height = height; }
		/// <summary>
		/// An empty body here, where Unity uploads the pixel data to the GPU.
		/// </summary>
		public void Apply() { }

		// Takes the size from the PNG header.
		internal void LoadPng(byte[] png)
		{
			if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return;
			width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and pivot are ignored here; in Unity they set the sprite's area of the texture
		/// and its pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = new Color(0, 0, 0, 1);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue, maxValue = 1;
		public float value { get { return Mathf.Clamp(current, minValue, maxValue); } set { current = value; } }
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData { }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard { }
}
