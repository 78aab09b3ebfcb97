/*
 * Overrides button navigation: a move first looks for a selectable just past this rect's edge in
 * the move direction, and falls back to the default search if none is found.
 */
using Rewired.UI.ControlMapper;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class WordButton: CustomButton
{
    protected override Selectable FindSelectable(Vector3 dir)
    {
        dir = dir.normalized;
        Vector3 localDir = Quaternion.Inverse(transform.rotation) * dir;
        Vector3 pos = transform.TransformPoint(GetPointOnRectEdge(transform as RectTransform, localDir));
        for (int i = 0; i < Selectable.s_SelectableCount; i++)
        {
            Selectable sel = Selectable.s_Selectables[i];

            if (sel == this)
                continue;

            if (!sel.IsInteractable() || sel.navigation.mode == Navigation.Mode.None)
                continue;

            RectTransform selRect = sel.transform as RectTransform;

            // The edge point is nudged one unit further along the direction in the candidate's
            // local space. The first matching selectable in the global list wins.
            if (selRect.rect.Contains(selRect.InverseTransformPoint(pos) + localDir))
                return sel;
        }
        return base.FindSelectable(dir);
    }

    private static Vector3 GetPointOnRectEdge(RectTransform rect, Vector2 dir)
    {
        if (rect == null)
            return Vector3.zero;
        if (dir != Vector2.zero)
        {
            // Dividing by the largest component puts dir on the border of the unit square. For
            // example, (0.6, 0.8) becomes (0.75, 1), which lands on the top edge.
            dir /= Mathf.Max(Mathf.Abs(dir.x), Mathf.Abs(dir.y));
            dir = rect.rect.center + Vector2.Scale(rect.rect.size, dir * 0.5f);
            return dir;
        }

        dir = rect.rect.center + Vector2.Scale(rect.rect.size, dir * 0.5f);
        return dir;
    }
}
