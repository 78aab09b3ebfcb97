// Plain stand-in for the Unity engine: Graphic, MaskableGraphic, Image, RawImage, Text.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		Color m_Color = Color.white;
		public Material material;
		public bool raycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

		// The tint is only drawn, so only its alpha is kept, on the CanvasRenderer.
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			CanvasRenderer r = GetComponent<CanvasRenderer>();
			// Ignores duration and the colour's RGB and sets the alpha at once, unlike Unity,
			// which tweens the CanvasRenderer colour over the duration.
			if (useAlpha && r != null) r.SetAlpha(targetColor.a);
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public enum OriginHorizontal { Left, Right }

		float m_FillAmount = 1f;
		public Sprite sprite;
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;
		public int fillOrigin;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public class Text : MaskableGraphic
	{
		protected string m_Text = "";
		public Font font;
		public int fontSize = 14;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			return new TextGenerationSettings { font = font, fontSize = fontSize, scaleFactor = 1f, generationExtents = extents };
		}

		public virtual float preferredWidth { get { return new TextGenerator().GetPreferredWidth(text, GetGenerationSettings(Vector2.zero)); } }
	}
}
