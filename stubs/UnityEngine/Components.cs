// Plain stand-in for the Unity engine: renderers, camera, canvas, audio source, animator (state only, nothing drawn or played).
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public enum AudioReverbPreset { Off, Generic, PaddedCell, Room, Bathroom, Livingroom, Stoneroom, Auditorium, Concerthall, Cave, Arena, Hangar, CarpetedHallway, Hallway, StoneCorridor, Alley, Forest, City, Mountains, Quarry, Plain, ParkingLot, SewerPipe, Underwater, Drugged, Dizzy, Psychotic, User }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		public Material material;
		/// <summary>
		/// Here this is a zero-size box at the position; Unity's renderer bounds enclose the drawn
		/// geometry.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public static class SortingLayer
	{
		static readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> { "Default" };
		public static int NameToID(string name)
		{
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}
	}

	public sealed class AudioReverbFilter : Behaviour
	{
		public AudioReverbPreset reverbPreset;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Display
	{
		public static Display[] displays = { new Display() };
		public int renderingWidth { get { return Screen.width; } }
		public int renderingHeight { get { return Screen.height; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 size = Vector3.Scale(sprite.rect.size / sprite.pixelsPerUnit, transform.lossyScale);
				Vector3 centre = (sprite.rect.size / 2f - sprite.pivot) / sprite.pixelsPerUnit;
				return new Bounds(transform.TransformPoint(centre), size);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Mathf.RoundToInt(Screen.width * rect.width); } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Mathf.RoundToInt(Screen.height * rect.height); } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		/// <summary>
		/// Both conversions here always use orthographic math and ignore the orthographic flag and
		/// the camera's rotation; Unity uses the camera's full projection and transform.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y / pixelHeight - 0.5f) * 2f * orthographicSize, p.z + c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * pixelWidth, ((w.y - c.y) / (2f * orthographicSize) + 0.5f) * pixelHeight, w.z - c.z);
		}
		public void Render() { }
		public void ResetAspect() { }
	}

	public sealed class Canvas : Behaviour
	{
		public int targetDisplay;
		public RenderMode renderMode;
		public Camera worldCamera;
		public bool overrideSorting;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		public float scaleFactor = 1f;
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true, ignoreParentGroups;
	}

	public sealed class CanvasRenderer : Component
	{
		float alpha = 1f;
		public void SetAlpha(float a) { alpha = a; }
		public float GetAlpha() { return alpha; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		float position, startedAt;
		bool playing;

		public bool isPlaying { get { Sync(); return playing; } }
		public float time
		{
			// On a looping source the time here keeps growing past the clip length; Unity's time
			// stays within the clip as it loops.
			get { Sync(); return playing ? position + (Time.unscaledTime - startedAt) * pitch : position; }
			set { position = value; startedAt = Time.unscaledTime; }
		}
		void Sync()
		{
			if (playing && !loop && clip != null && position + (Time.unscaledTime - startedAt) * pitch >= clip.length)
			{
				playing = false;
				position = 0;
			}
		}
		public void Play() { startedAt = Time.unscaledTime; playing = true; }
		public void Pause() { position = time; playing = false; }
		public void Stop() { playing = false; position = 0; }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	public sealed class Animator : Behaviour
	{
		public float speed = 1f;
		// A SpriteAnim on the object plays its clips through this Animator.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			PowerTools.SpriteAnim anim = GetComponent<PowerTools.SpriteAnim>();
			return new AnimatorStateInfo { normalizedTime = anim != null && anim.IsPlaying() ? anim.NormalizedTime : 1f };
		}
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		/// <summary>
		/// Keys are joined by straight lines here, ignoring tangents; Unity's curves interpolate
		/// smoothly using each key's tangents.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
			return keys[keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}
}
