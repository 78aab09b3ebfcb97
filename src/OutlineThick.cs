/*
 * Draws an outline behind a UI graphic from effectColor copies of its triangles shifted one unit
 * in each direction, with the unshifted geometry placed last so it draws over them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class OutlineThick : Shadow
{
	public bool UseParentCanvasAlpha;

	private CanvasGroup canvasGroup;

	protected override void Start()
	{
		if (UseParentCanvasAlpha)
		{
			canvasGroup = GetComponentInParent<CanvasGroup>();
		}
		base.Start();
	}

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
		{
			return;
		}
		List<UIVertex> list = new List<UIVertex>();
		vh.GetUIVertexStream(list);
		int neededCapacity = list.Count * 5;
		if (list.Capacity < neededCapacity)
		{
			list.Capacity = neededCapacity;
		}
		int start = 0;
		int count = list.Count;
		// Each pass copies its range to the list's end, then offsets and recolours that range in
		// place, so the untouched vertices move to the end. The next pass must read list.Count
		// only after this, so that it works on those copies.
		ApplyShadowZeroAllocDecreasedAlpha(list, start, list.Count, 0f, 1f);
		int end = count;
		ApplyShadowZeroAllocDecreasedAlpha(list, end, list.Count, 0f, -1f);
		start = 0;
		count = list.Count;
		// For a 6-vertex quad, the vertical passes leave 18 vertices and these two leave 54. The
		// last 18 are the up, down and unshifted sets.
		ApplyShadowZeroAllocDecreasedAlpha(list, start, list.Count, 1f, 0f);
		end = count;
		ApplyShadowZeroAllocDecreasedAlpha(list, end, list.Count, -1f, 0f);
		vh.Clear();
		vh.AddUIVertexTriangleStream(list);
	}

	protected void ApplyShadowZeroAllocDecreasedAlpha(List<UIVertex> verts, int start, int end, float x, float y)
	{
		int neededCapacity = verts.Count + end - start;
		if (verts.Capacity < neededCapacity)
		{
			verts.Capacity = neededCapacity;
		}
		for (int i = start; i < end; i++)
		{
			UIVertex simpleVert = verts[i];
			verts.Add(simpleVert);
			Vector3 position = simpleVert.position;
			position.x += x;
			position.y += y;
			simpleVert.position = position;
			Color color = effectColor;
			if (useGraphicAlpha)
			{
				// UIVertex alpha is a 0-255 byte, so dividing by 255 scales effect alpha by the
				// vertex's own.
				color.a = color.a * verts[i].color.a / 255f;
			}
			simpleVert.color = color;
			verts[i] = simpleVert;
		}
	}

	private float GetParentAlpha()
	{
		if (canvasGroup == null)
		{
			return 1f;
		}
		return canvasGroup.alpha;
	}
}
