// Plain stand-in for the Unity engine: UIVertex, VertexHelper, BaseMeshEffect, Shadow (meshes are built only when code asks).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		readonly List<UIVertex> stream = new List<UIVertex>();

		public void Clear() { stream.Clear(); }
		public void GetUIVertexStream(List<UIVertex> output)
		{
			output.Clear();
			output.AddRange(stream);
		}
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.AddRange(verts); }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2(1f, -1f);
		public bool useGraphicAlpha = true;

		// Adds an offset, shadow-coloured copy of each vertex before the originals.
		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			int count = verts.Count;
			for (int i = 0; i < count; i++)
			{
				UIVertex v = verts[i];
				verts.Add(v);
				v.position += (Vector3)effectDistance;
				Color c = effectColor;
				if (useGraphicAlpha) c.a *= verts[i].color.a / 255f;
				v.color = c;
				verts[i] = v;
			}
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}
