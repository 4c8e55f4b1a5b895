// Stand-in for Unity's renderers, materials, particles, audio, animator, canvas groups, scriptable
// objects, textures, sprites and clips: not the engine, only the state the scripts and the host use.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material current;

		/// <summary>
		/// As in Unity, a destroyed renderer throws when its material is touched.
		/// </summary>
		public Material material
		{
			get { return Live().current; }
			set { Live().current = value; }
		}

		Renderer Live()
		{
			if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
			return this;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5;
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	// Nothing is drawn: Play marks the system as playing for duration seconds of Time.time.
	public class ParticleSystem : Component
	{
		public float duration = 1;
		public int playCount;
		float playedAt = float.NegativeInfinity;

		// As in Unity, a system that plays on awake starts whenever its object becomes active (off
		// unless the scene sets it, where Unity's default is on).
		public bool playOnAwake;
		bool wasActive;

		public bool isPlaying { get { return Time.time < playedAt + duration; } }
		public void Play() { playedAt = Time.time; playCount++; }
		internal void Wake()
		{
			if (playOnAwake && gameObject.activeInHierarchy && !wasActive) Play();
			wasActive = gameObject.activeInHierarchy;
		}
	}

	// Nothing is heard: the host reads playCount. As in Unity, a disabled or inactive source does not play.
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public int playCount;

		public void Play()
		{
			if (enabled && gameObject.activeInHierarchy) playCount++;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	// Records the parameters set; the host stands in for the controller and sets inTransition (layer 0).
	public class Animator : Behaviour
	{
		public string lastTrigger;
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public bool inTransition;

		public void SetTrigger(string name) { lastTrigger = name; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public bool IsInTransition(int layer) { return layer == 0 && inTransition; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	// Pixels kept as Color32, rows bottom up as in Unity.
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public TextureFormat format { get; private set; }
		Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color32[width * height];
		}

		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, pixels.Length); }

		// The stand-in screen stays blank (opaque black), as nothing renders.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = destY; y < destY + (int)source.height && y < height; y++)
				for (int x = destX; x < destX + (int)source.width && x < width; x++)
					if (x >= 0 && y >= 0) pixels[y * width + x] = new Color32(0, 0, 0, 255);
		}

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			int n = format == TextureFormat.RGB24 ? 3 : 4;
			byte[] data = new byte[pixels.Length * n];
			for (int i = 0; i < pixels.Length; i++)
			{
				// PNG rows run top down.
				Color32 c = pixels[i];
				int o = ((height - 1 - i / width) * width + i % width) * n;
				data[o] = c.r;
				data[o + 1] = c.g;
				data[o + 2] = c.b;
				if (n == 4) data[o + 3] = c.a;
			}
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, n == 3 ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; } // normalized
		public float pixelsPerUnit { get; private set; }

		// As in Unity: size in units, centred so that the pivot sits at the origin.
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
				return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { name = "", texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		float[] data;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		public bool GetData(float[] data, int offsetSamples) { return Copy(this.data, offsetSamples * channels, data, 0, data.Length); }
		public bool SetData(float[] data, int offsetSamples) { return Copy(data, 0, this.data, offsetSamples * channels, data.Length); }

		// Copies what fits of the clip's samples from the offset on.
		bool Copy(float[] from, int fromAt, float[] to, int toAt, int count)
		{
			int clipAt = from == data ? fromAt : toAt;
			if (clipAt < 0 || clipAt > data.Length) return false;
			Array.Copy(from, fromAt, to, toAt, Math.Min(count, data.Length - clipAt));
			return true;
		}
	}

	// Types only named by ES2Init.
	public class Mesh : Object { }
	public class BoxCollider : Component { }
	public class CapsuleCollider : Component { }
	public class SphereCollider : Component { }
	public class MeshCollider : Component { }
}
