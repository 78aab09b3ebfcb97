// Plain stand-in for the Unity engine: ScrollRect, layout groups, ContentSizeFitter, CanvasScaler (nothing is laid out).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public RectTransform viewport;
		Vector2 m_Position = new Vector2(0f, 1f);

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
		}
		public float horizontalNormalizedPosition { get { return GetPosition(0); } set { SetPosition(0, value); } }
		public float verticalNormalizedPosition { get { return GetPosition(1); } set { SetPosition(1, value); } }

		RectTransform View { get { return viewport != null ? viewport : transform as RectTransform; } }

		// 0 shows the content's left or bottom edge, 1 its right or top edge; without content the value is only kept.
		float GetPosition(int axis)
		{
			if (content == null || View == null) return m_Position[axis];
			float viewMin = View.rect.min[axis], contentMin = content.localPosition[axis] + content.rect.min[axis];
			float hidden = content.rect.size[axis] - View.rect.size[axis];
			if (hidden <= 0f) return viewMin > contentMin + 0.001f ? 1f : 0f;
			return (viewMin - contentMin) / hidden;
		}

		void SetPosition(int axis, float value)
		{
			m_Position[axis] = value;
			if (content == null || View == null) return;
			float hidden = content.rect.size[axis] - View.rect.size[axis];
			Vector3 p = content.localPosition;
			p[axis] = View.rect.min[axis] - value * hidden - content.rect.min[axis];
			content.localPosition = p;
		}
	}

	/// <summary>
	/// Holds settings only: children are never arranged, unlike Unity's layout groups.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
	}

	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }
		public FitMode horizontalFit;
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

		public ScaleMode uiScaleMode;
		protected float m_ScaleFactor = 1f;
		protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		protected ScreenMatchMode m_ScreenMatchMode;
		protected float m_MatchWidthOrHeight;
		protected float m_ReferencePixelsPerUnit = 100f;
		Canvas m_Canvas;

		protected override void OnEnable()
		{
			m_Canvas = GetComponent<Canvas>();
			Handle();
		}

		protected virtual void Update() { Handle(); }

		protected virtual void Handle()
		{
			if (uiScaleMode == ScaleMode.ScaleWithScreenSize) HandleScaleWithScreenSize();
			else SetScaleFactor(m_ScaleFactor);
		}

		protected virtual void HandleScaleWithScreenSize()
		{
			// Always takes the smaller ratio, as Unity's Shrink mode does, whatever
			// m_ScreenMatchMode and m_MatchWidthOrHeight say; Unity's default mode blends the
			// width and height ratios by the match value.
			SetScaleFactor(Mathf.Min(Screen.width / m_ReferenceResolution.x, Screen.height / m_ReferenceResolution.y));
		}

		protected void SetScaleFactor(float scaleFactor)
		{
			if (m_Canvas != null) m_Canvas.scaleFactor = scaleFactor;
		}

		protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit) { }
	}
}
