// Plain stand-in for the Adventure Creator toolkit: Char, Player, NPC, expressions, portraits, footsteps and paths.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public class CursorIconBase
	{
		public Texture2D texture;

		public void Copy(CursorIconBase _icon)
		{
			texture = _icon != null ? _icon.texture : null;
		}

		public void ClearSprites() { }
		public void ClearCache() { }
	}

	public class CursorIcon : CursorIconBase
	{
		public int id;
		public string label = "";
	}

	public class Expression
	{
		public int ID;
		public string label = "";
		public CursorIconBase portraitIcon = new CursorIconBase();
	}

	// A character: moves straight to its target as frames pass, speaks through Dialog.
	public class Char : MonoBehaviour
	{
		public CursorIconBase portraitIcon = new CursorIconBase();
		public List<Expression> expressions = new List<Expression>();
		public CharState charState = CharState.Idle;
		public bool isTalking;
		public float walkSpeedScale = 2f;
		public Vector3 lookDirection;
		Expression currentExpression;
		Vector3 target;
		bool moving;

		public bool IsPlayer => this is Player;

		public int GetExpressionID(string expressionLabel)
		{
			Expression expression = expressions.Find(e => e.label == expressionLabel);
			return expression != null ? expression.ID : -1;
		}

		public void SetExpression(int ID)
		{
			currentExpression = expressions.Find(e => e.ID == ID);
		}

		public void ClearExpression()
		{
			currentExpression = null;
		}

		public CursorIconBase GetPortrait()
		{
			return currentExpression != null ? currentExpression.portraitIcon : portraitIcon;
		}

		// The portrait (own or an expression's) whose texture has the given name.
		public CursorIconBase GetPortraitIcon(string textureName)
		{
			if (portraitIcon.texture != null && portraitIcon.texture.name == textureName)
			{
				return portraitIcon;
			}
			Expression expression = expressions.Find(e => e.portraitIcon.texture != null && e.portraitIcon.texture.name == textureName);
			return expression != null ? expression.portraitIcon : portraitIcon;
		}

		/// <summary>
		/// run and usePathfinding are ignored in this stub, which always moves straight to the
		/// point at walkSpeedScale, unlike Adventure Creator, which can run and follow a navigation
		/// path.
		/// </summary>
		public void MoveToPoint(Vector3 point, bool run = false, bool usePathfinding = false)
		{
			target = point;
			moving = true;
			charState = CharState.Move;
		}

		public void EndPath()
		{
			moving = false;
			charState = CharState.Idle;
		}

		public bool IsMovingAlongPath() { return moving; }
		public bool IsPathfinding() { return moving; }
		/// <summary>
		/// Always false in this stub, unlike Adventure Creator, which reports whether the character
		/// is still rotating.
		/// </summary>
		public bool IsTurning() { return false; }
		public float GetMoveSpeed() { return moving ? walkSpeedScale : 0f; }

		public void SetLookDirection(Vector3 direction, bool isInstant)
		{
			lookDirection = direction;
		}

		public void Teleport(Vector3 position)
		{
			transform.position = position;
			gameObject.SendMessage("OnTeleport", null, SendMessageOptions.DontRequireReceiver);
		}

		public void _Update()
		{
			if (!moving)
			{
				return;
			}
			transform.position = Vector3.MoveTowards(transform.position, target, walkSpeedScale * Time.deltaTime);
			if (transform.position == target)
			{
				EndPath();
				EventManager.Call_OnCharacterEndPath(this, null);
			}
		}

		protected virtual void Update()
		{
			_Update();
		}
	}

	public class Player : Char
	{
		public DetectHotspots hotspotDetector;
		public NPC associatedNPCPrefab;
	}

	public class NPC : Char
	{
		public void StopFollowing() { }
	}

	public class PlayerPrefab
	{
		public Player playerOb;
	}

	public class Paths : MonoBehaviour { }

	public class FootstepSounds : MonoBehaviour
	{
		public AudioClip[] footstepSounds = new AudioClip[0];
		public Sound soundToPlayFrom;

		public void PlayFootstep()
		{
			if (footstepSounds.Length > 0 && soundToPlayFrom != null)
			{
				soundToPlayFrom.Play(footstepSounds[Random.Range(0, footstepSounds.Length)], false);
			}
		}
	}
}
