// Plain stand-in for the Adventure Creator toolkit: scene parts (SceneSettings, navigation, cameras, cursor, sprite helpers).
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public class SceneSettings : MonoBehaviour
	{
		public static CameraPerspective CameraPerspective = CameraPerspective.TwoD;
		public bool isMenuScene;
		public Sound defaultSound;
		public NavigationMesh navMesh;
		public bool overrideVerticalReductionFactor;
		public List<InvVar> attributes = new List<InvVar>();

		public static bool ActInScreenSpace() { return CameraPerspective == CameraPerspective.TwoD; }
		/// <summary>
		/// This stub always reports false, while Adventure Creator reports whether the 2D
		/// perspective is set to top-down.
		/// </summary>
		public static bool IsTopDown() { return false; }

		// A scene holds its own values of the attributes the settings define.
		void Awake()
		{
			if (attributes.Count == 0)
			{
				foreach (InvVar attribute in KickStarter.settingsManager.sceneAttributes)
				{
					attributes.Add(new InvVar { id = attribute.id, label = attribute.label, type = attribute.type, val = attribute.val });
				}
			}
		}

		public bool IsMenuScene() { return isMenuScene; }

		public InvVar GetAttribute(int ID)
		{
			return attributes.Find(attribute => attribute.id == ID);
		}

		public void PlayDefaultSound(AudioClip audioClip, bool doLoop)
		{
			if (defaultSound != null && audioClip != null)
			{
				defaultSound.Play(audioClip, doLoop);
			}
		}
	}

	public class SceneChanger : MonoBehaviour
	{
		public bool isLoading;

		public bool IsLoading() { return isLoading; }
	}

	public struct NavMeshPoint
	{
		public Vector2 Position;
	}

	// The walkable area: the PolygonCollider2D on its GameObject, minus the holes.
	public class NavigationMesh : MonoBehaviour
	{
		public List<PolygonCollider2D> polygonColliderHoles = new List<PolygonCollider2D>();

		public void AddHole(PolygonCollider2D hole)
		{
			if (hole != null && !polygonColliderHoles.Contains(hole))
			{
				polygonColliderHoles.Add(hole);
			}
		}

		public void RemoveAllHoles()
		{
			polygonColliderHoles.Clear();
		}

		// The point itself when inside the mesh, else the closest point on its outline.
		public NavMeshPoint ClosestPoint(Vector2 point)
		{
			PolygonCollider2D area = GetComponent<PolygonCollider2D>();
			if (area == null || area.OverlapPoint(point))
			{
				return new NavMeshPoint { Position = point };
			}
			Vector2[] points = area.points;
			Vector2 best = point;
			float bestDistance = float.MaxValue;
			for (int i = 0; i < points.Length; i++)
			{
				Vector2 a = (Vector2)transform.TransformPoint(points[i]);
				Vector2 b = (Vector2)transform.TransformPoint(points[(i + 1) % points.Length]);
				Vector2 ab = b - a;
				float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(point - a, ab) / ab.sqrMagnitude) : 0f;
				Vector2 candidate = a + ab * t;
				float distance = (candidate - point).sqrMagnitude;
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = candidate;
				}
			}
			return new NavMeshPoint { Position = best };
		}

		public Vector2 GetClosestNavMeshPointToTarget(Hotspot hotspot, Vector2 target)
		{
			return ClosestPoint((Vector2)hotspot.transform.position).Position;
		}
	}

	public class NavigationEngine
	{
		/// <summary>
		/// This stub returns a straight start-to-target line, while Adventure Creator's navigation
		/// engines path around the walkable area.
		/// </summary>
		public Vector3[] GetPointsArray(Vector3 startPosition, Vector3 targetPosition, Char _char)
		{
			return new Vector3[] { startPosition, targetPosition };
		}

		/// <summary>
		/// This stub does nothing, while Adventure Creator rebuilds the navmesh with its holes
		/// here.
		/// </summary>
		public void ResetHoles(NavigationMesh navMesh) { }
	}

	public class GameCamera2D : MonoBehaviour
	{
		public bool lockHorizontal, limitHorizontal;
		public bool targetIsPlayer = true;
		public Transform target;
		public Vector2 constrainHorizontal;
		protected Vector3 originalPosition;

		public Camera Camera => GetComponent<Camera>();

		protected virtual void Awake()
		{
			originalPosition = transform.position;
		}

		protected virtual void Start() { }

		// Snaps onto its target (the player while targetIsPlayer) unless locked, within its horizontal limits.
		public void MoveCameraInstant()
		{
			Vector3 position = originalPosition;
			Transform followed = targetIsPlayer ? (KickStarter.player != null ? KickStarter.player.transform : null) : target;
			if (followed != null && !lockHorizontal)
			{
				position.x = followed.position.x;
			}
			if (limitHorizontal)
			{
				position.x = Mathf.Clamp(position.x, constrainHorizontal.x, constrainHorizontal.y);
			}
			transform.position = position;
		}
	}

	public class MainCamera : MonoBehaviour { }

	// The UI cursor: its RectTransform follows the mouse.
	public class UnityUICursor : MonoBehaviour
	{
		public RectTransform cursorRect;
		public Canvas canvas;

		static UnityUICursor Instance => FindObjectOfType<UnityUICursor>();

		public static RectTransform GetCursorRect()
		{
			UnityUICursor cursor = Instance;
			return cursor != null ? cursor.cursorRect : null;
		}

		public static void SetCanvasLayer(string layerName)
		{
			UnityUICursor cursor = Instance;
			if (cursor != null && cursor.canvas != null)
			{
				cursor.canvas.sortingLayerName = layerName;
			}
		}

		void Update()
		{
			if (cursorRect != null)
			{
				cursorRect.position = KickStarter.playerInput.GetMousePosition();
			}
		}
	}

	public class Moveable : MonoBehaviour
	{
		Vector3 from, to;
		TransformType transformType;
		float duration, elapsed;
		bool moving;

		/// <summary>
		/// This stub ignores the move method, time curve, world-space, euler and clearExisting
		/// arguments and lerps linearly in local space, while Adventure Creator applies them; any
		/// type but Rotate moves localPosition, so a scale change moves the object here.
		/// </summary>
		public void Move(Vector3 _newVector, MoveMethod _moveMethod, bool _worldSpace, float _transitionTime, TransformType _transformType, bool _doEulerRotation, AnimationCurve _timeCurve, bool clearExisting)
		{
			transformType = _transformType;
			from = transformType == TransformType.Rotate ? transform.localEulerAngles : transform.localPosition;
			to = _newVector;
			duration = _transitionTime;
			elapsed = 0f;
			moving = true;
			if (duration <= 0f)
			{
				Apply(1f);
			}
		}

		public void StopMoving()
		{
			moving = false;
		}

		void Apply(float progress)
		{
			Vector3 value = Vector3.Lerp(from, to, progress);
			if (transformType == TransformType.Rotate)
			{
				transform.localEulerAngles = value;
			}
			else
			{
				transform.localPosition = value;
			}
			moving = progress < 1f;
		}

		void Update()
		{
			if (moving)
			{
				elapsed += Time.deltaTime;
				Apply(Mathf.Clamp01(elapsed / duration));
			}
		}
	}

	// Fades the alpha of the SpriteRenderer on its GameObject.
	public class SpriteFader : MonoBehaviour
	{
		float startAlpha, endAlpha, duration, elapsed;
		bool fading;

		public void Fade(FadeType fadeType, float _fadeDuration, float _startAlpha = -1f, float _endAlpha = -1f)
		{
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			startAlpha = _startAlpha >= 0f ? _startAlpha : sprite.color.a;
			endAlpha = _endAlpha >= 0f ? _endAlpha : (fadeType == FadeType.fadeIn ? 1f : 0f);
			duration = _fadeDuration;
			elapsed = 0f;
			fading = true;
			Step();
		}

		void Step()
		{
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			float progress = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
			Color color = sprite.color;
			color.a = Mathf.Lerp(startAlpha, endAlpha, progress);
			sprite.color = color;
			fading = progress < 1f;
		}

		void Update()
		{
			if (fading)
			{
				elapsed += Time.deltaTime;
				Step();
			}
		}
	}

	public class FollowSortingMap : MonoBehaviour
	{
		public void RereadOriginalDepth() { }
	}

	public class TintMap : MonoBehaviour
	{
		public Color colorModifier = Color.white;
	}

	public class FollowTintMap : MonoBehaviour { }

	public class VOText : MonoBehaviour { }
}
