using UnityEngine;
using System.Collections;
using AC;
using UnityEngine.UI;

/// <summary>
/// Fades the left (player) and right (other speaker) portraits of the "Portraits" menu and shows
/// only the active speaker's subtitle label.
/// </summary>
public class Portraits : MonoBehaviour
{
	private readonly float m_FadeInSpeed = 8.0f;
	private readonly float m_FadeOutSpeed = 5.0f;
	private float m_TimeOut = 0.1f;
	private readonly Color BLANK_COLOR = new Color(1.0f,1.0f,1.0f,0.0f);

	/* Main Follower Portraits */
	private Menu m_PortraitMenu = null;
	private MenuGraphic m_LeftPortrait;
	private MenuGraphic m_RightPortrait;

	public bool m_bLeftPortraitEnabled = false;
	public bool m_bRightPortraitEnabled = false;

	private Text m_LeftUILabel;
	private Text m_RightUILabel;

	public string currentLeftPortraitName;
	public string currentRightPortraitName;

	private void Start()
	{
		AssignPortraitVariables();
	}

	private void Update()
	{
		if (m_LeftPortrait == null || m_RightPortrait == null)
			return;

		// Fade-in at 8/s reaches full alpha in about 0.125 s; fade-out at 5/s takes 0.2 s.
		float fadeInAmount = m_FadeInSpeed * Time.deltaTime;
		float fadeOutAmount = -m_FadeOutSpeed * Time.deltaTime;

		// Left
		if (m_bLeftPortraitEnabled)
			SetAlpha(m_LeftPortrait, fadeInAmount);
		else
			SetAlpha(m_LeftPortrait, fadeOutAmount);
		// Right
		if (m_bRightPortraitEnabled)
			SetAlpha(m_RightPortrait, fadeInAmount);
		else
			SetAlpha(m_RightPortrait, fadeOutAmount);

		// Clean up time
		if (Time.deltaTime > 0)
		{
			// Skipped while deltaTime is 0 (paused), so a frozen fade does not close the menu.
			if (m_LeftPortrait.uiImage.color.a <= 0 && m_RightPortrait.uiImage.color.a <= 0)
				m_PortraitMenu.TurnOff(true, 0);
		}

		// Find the subtitle labels and show only the active speaker's one.
		if (m_LeftUILabel == null)
		{
			// The first two Text children of "SubtitlesUI" are taken as the left and right labels,
			// in hierarchy order.
			var parent = GameObject.Find("SubtitlesUI");
			if (parent)
			{
				Text[] textComponents = parent.GetComponentsInChildren<Text>();
				if (textComponents.Length > 1)
				{
					m_LeftUILabel = textComponents[0];
					m_RightUILabel = textComponents[1];
				}
			}
		}
		if (m_LeftUILabel && m_RightUILabel)
		{
			m_LeftUILabel.enabled = m_bLeftPortraitEnabled;
			// The right label shows whenever the left one is hidden.
			m_RightUILabel.enabled = m_LeftUILabel.enabled == false;
			if (m_bLeftPortraitEnabled)
			{
				m_LeftUILabel.color = new Color(1, 1, 1, m_LeftPortrait.uiImage.color.a);
			}
			else if(m_bRightPortraitEnabled)
			{
				m_RightUILabel.color = new Color(1, 1, 1, m_RightPortrait.uiImage.color.a);
			}
		}
	}

	void SetAlpha(MenuGraphic _Graphic, float _Diff)
	{
		if (_Graphic.uiImage)
		{
			float alpha = _Graphic.uiImage.color.a + _Diff;
			if (alpha > 1.0f) alpha = 1.0f;
			else if (alpha < 0.0f) alpha = 0.0f;

			// While a player exists, portraits take the tint of the player's sprite brightened by
			// 1.1; for example a red channel of 0.8 becomes 0.88. Only the alpha comes from the
			// fade.
			var follower = KickStarter.stateHandler.GetPlayerSystem() ? KickStarter.player : null;
			var spriteRenderer = follower ? follower.GetComponentInChildren<SpriteRenderer>() : null;
			if (spriteRenderer)
			{
				_Graphic.uiImage.color = KickStarter.player.GetComponentInChildren<SpriteRenderer>().color;
				float brightness = 1.1f;
				_Graphic.uiImage.color = new Color(_Graphic.uiImage.color.r * brightness, _Graphic.uiImage.color.g * brightness, _Graphic.uiImage.color.b * brightness, alpha);
			}
			else
				_Graphic.uiImage.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		}
	}

	/// <summary>
	/// Show portraits
	/// </summary>
	public void ShowPortraits()
	{
		AssignPortraitVariables();
		m_bLeftPortraitEnabled = true;
		m_bRightPortraitEnabled = true;
		m_PortraitMenu.TurnOn(true, 0);
		StopAllCoroutines();
	}
	/// <summary>
	/// Show portraits
	/// </summary>
	public void ShowPortraits(CursorIconBase leftPortrait, CursorIconBase rightPortrait = null)
	{
		ShowPortraits();
		SetLeftPortrait(leftPortrait);
		if (rightPortrait != null)
			SetRightPortrait(rightPortrait);
	}

	/// <summary>
	/// Hide portraits
	/// Optionally bypass holding portraits by instantly turning it off.
	/// </summary>
	/// <param name="_bSnap">Whether or not to instantly turn off the portraits instead of holding them on by a small delay.</param>
	public void HidePortraits(bool _bSnap = false)
	{
		StopAllCoroutines();

		if (m_LeftPortrait == null || m_RightPortrait == null)
			return;

		// Coroutines cannot run on an inactive object, so the portraits are cleared at once
		// instead of after a delay.
		if (_bSnap || (!gameObject.activeSelf || !gameObject.activeInHierarchy))
		{
			m_bLeftPortraitEnabled = false;
			m_bRightPortraitEnabled = false;
			m_LeftPortrait.uiImage.color = BLANK_COLOR;
			m_RightPortrait.uiImage.color = BLANK_COLOR;
		}
		else
		{
			// Each side switches off after m_TimeOut (0.1 s), which keeps a portrait up between
			// back-to-back lines.
			StartCoroutine(DisablePortraitDelayed(true));
			StartCoroutine(DisablePortraitDelayed(false));
		}
	}

	void AssignPortraitVariables()
	{
		if (m_PortraitMenu == null)
		{
			// Throws if the "Portraits" menu is missing; the element names must match exactly.
			m_PortraitMenu = PlayerMenus.GetMenuWithName("Portraits");
			m_LeftPortrait = m_PortraitMenu.GetElementWithName("PortraitLeft") as MenuGraphic;
			m_RightPortrait = m_PortraitMenu.GetElementWithName("PortraitRight") as MenuGraphic;
		}
	}

	public void OnStartSpeech(Speech speech, Char speakingCharacter, string speechText, int lineID)
	{
		if (speech.isBackground)
			return;

		AssignPortraitVariables();

		// Background speech returned earlier, so it never changes the portraits.
		PlayerMenus.GetMenuWithName("Subtitles").TurnOn(true, 0.0f);

		if (speakingCharacter == KickStarter.player)
		{
			m_bRightPortraitEnabled = false;
			m_RightPortrait.uiImage.color = BLANK_COLOR;
			m_bLeftPortraitEnabled = true;
			SetLeftPortrait(speech.GetActivePortrait());
		}
		else
		{
			m_bLeftPortraitEnabled = false;
			m_LeftPortrait.uiImage.color = BLANK_COLOR;
			m_bRightPortraitEnabled = true;
			SetRightPortrait(speech.GetActivePortrait());
		}

		// The labels are looked up again on the next Update, in case the subtitle UI was rebuilt.
		m_LeftUILabel = m_RightUILabel = null;

		m_PortraitMenu.TurnOn(true, 0.0f);
		// Cancels pending delayed hides from the previous line, so the new speaker stays visible.
		StopAllCoroutines();
	}

	public void SetRightPortrait(CursorIconBase rightPortrait)
	{
		AssignPortraitVariables();
		m_RightPortrait.graphic = rightPortrait;
		currentRightPortraitName = m_RightPortrait.graphic != null && m_RightPortrait.graphic.texture ? m_RightPortrait.graphic.texture.name : "";
	}
	public void SetLeftPortrait(CursorIconBase leftPortrait)
	{
		AssignPortraitVariables();
		m_LeftPortrait.graphic = leftPortrait;
		currentLeftPortraitName = m_LeftPortrait.graphic != null && m_LeftPortrait.graphic.texture ? m_LeftPortrait.graphic.texture.name : "";
	}

	public IEnumerator DisablePortraitDelayed(bool _bLeft)
	{
		yield return new WaitForSeconds(m_TimeOut);
		if (_bLeft)
		{
			m_bLeftPortraitEnabled = false;
		}
		else
		{
			m_bRightPortraitEnabled = false;
		}
		yield return null;
	}

	public void OnStopSpeech(Char speakingCharacter)
	{
		if (isActiveAndEnabled)
			StartCoroutine(DisablePortraitDelayed(speakingCharacter.IsPlayer));
	}

	public void Awake()
	{
		// Speech events
		EventManager.OnStartSpeech += OnStartSpeech;
		EventManager.OnStopSpeech += OnStopSpeech;
	}

	public void OnDestroy()
	{
		// Speech events
		EventManager.OnStartSpeech -= OnStartSpeech;
		EventManager.OnStopSpeech -= OnStopSpeech;
	}
}
