// Plain stand-in for the Unity engine: textures, sprites, audio and other assets (plain data, nothing drawn or played).
using System;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum SpriteMeshType { FullRect, Tight }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			base.width = width;
			base.height = height;
			pixels = new Color[width * height];
		}
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height) { }

		public Color GetPixel(int x, int y)
		{
			// Coordinates out of range are always clamped here, whatever wrapMode says; Unity
			// clamps or repeats them according to the wrap mode.
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return pixels[x + y * width];
		}
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[x + y * width] = color;
		}
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[i + j * blockWidth]);
		}
		/// <summary>
		/// Empty here because the pixels stay in the managed array; Unity's Apply uploads the
		/// changes to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
		public bool Create() { return true; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
		{
			return new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
		}
	}

	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		public string text = "";
		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		float[] data = new float[0];
		public int channels = 1, frequency = 44100;
		public int samples { get { return data.Length / channels; } }
		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, data = new float[lengthSamples * channels], channels = channels, frequency = frequency };
		}
		public bool GetData(float[] buffer, int offsetSamples)
		{
			Array.Copy(data, offsetSamples * channels, buffer, 0, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
			return true;
		}
		public bool SetData(float[] buffer, int offsetSamples)
		{
			Array.Copy(buffer, 0, data, offsetSamples * channels, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
			return true;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		public float frameRate = 60f;
		public bool isLooping;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Call(o, "Awake");
			Engine.Call(o, "OnEnable");
			return o;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle;
	}

	public class AssetBundle : Object
	{
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { assetBundle = new AssetBundle { name = path } }; }

		public T LoadAsset<T>(string name) where T : Object
		{
			// Every name yields a fresh default instance, or null when T has no parameterless
			// constructor; Unity returns null for an asset the bundle lacks.
			T asset = typeof(T).GetConstructor(Type.EmptyTypes) == null ? null : (T)Activator.CreateInstance(typeof(T));
			if (asset != null) asset.name = name;
			return asset;
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			// Audio the stand-in doesn't hold is a blank placeholder: a second of silence.
			if (typeof(T) == typeof(AudioClip)) return AudioClip.Create(path, 44100, 1, 44100, false) as T;
			if (typeof(T) != typeof(GameObject)) return null;
			// Every path yields a new empty GameObject, never null; Unity returns null when
			// nothing is stored at that path.
			GameObject prefab = new GameObject(path) { building = true };
			Engine.objects.Remove(prefab);
			return prefab as T;
		}
	}
}
