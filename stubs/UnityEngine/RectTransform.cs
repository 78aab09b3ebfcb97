// Plain stand-in for the Unity engine: RectTransform, RectTransformUtility.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100, 100);
		float z;

		Vector2 ParentSize { get { return parent is RectTransform p ? p.rect.size : Vector2.zero; } }
		Vector2 AnchorRef
		{
			get
			{
				if (!(parent is RectTransform p)) return Vector2.zero;
				Rect r = p.rect;
				return r.min + Vector2.Scale(r.size, anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot));
			}
		}

		public override Vector3 localPosition
		{
			get { Vector2 v = AnchorRef + anchoredPosition; return new Vector3(v.x, v.y, z); }
			set { anchoredPosition = (Vector2)value - AnchorRef; z = value.z; }
		}

		public Rect rect
		{
			get
			{
				Canvas c = parent is RectTransform ? null : gameObject.GetComponent<Canvas>();
				Vector2 size = c != null && c.renderMode != RenderMode.WorldSpace ? new Vector2(Screen.width, Screen.height) / c.scaleFactor : Vector2.Scale(ParentSize, anchorMax - anchorMin) + sizeDelta;
				return new Rect(-Vector2.Scale(pivot, size), size);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Vector2 s = sizeDelta;
			s[i] = size - ParentSize[i] * (anchorMax[i] - anchorMin[i]);
			sizeDelta = s;
		}

		// A ContentSizeFitter on preferred width sizes the rect to its text.
		public void ForceUpdateRectTransforms()
		{
			// Resizes the width from a ContentSizeFitter on preferred width, unlike Unity, where
			// this call only recalculates transform data and runs no layout component.
			UI.ContentSizeFitter fitter = GetComponent<UI.ContentSizeFitter>();
			UI.Text text = GetComponentInChildren<UI.Text>();
			if (fitter != null && text != null && fitter.horizontalFit == UI.ContentSizeFitter.FitMode.PreferredSize)
			{
				sizeDelta = new Vector2(text.preferredWidth, sizeDelta.y);
			}
		}

		public void GetLocalCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin);
			corners[1] = new Vector3(r.xMin, r.yMax);
			corners[2] = new Vector3(r.xMax, r.yMax);
			corners[3] = new Vector3(r.xMax, r.yMin);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
		}
	}

	public static class RectTransformUtility
	{
		public static Bounds CalculateRelativeRectTransformBounds(Transform trans)
		{
			Vector3[] c = new Vector3[4];
			Bounds b = new Bounds();
			bool any = false;
			foreach (RectTransform rt in trans.GetComponentsInChildren<RectTransform>(true))
			{
				rt.GetWorldCorners(c);
				foreach (Vector3 w in c)
				{
					Vector3 p = trans.InverseTransformPoint(w);
					if (any) b.Encapsulate(p);
					else { b = new Bounds(p, Vector3.zero); any = true; }
				}
			}
			return b;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			return rect.rect.Contains(rect.InverseTransformPoint(world));
		}
	}
}
