/*
 * Provides helpers used across the game: vector component edits, alpha setters for UI and sprite
 * colours, easing curves, and small UI and scene queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Extensions
{
    public static Vector3 RoundComponents(this Vector3 vector) { return new Vector3(Mathf.Round(vector.x), Mathf.Round(vector.y), Mathf.Round(vector.z)); }
    public static Vector3 ToVector3(this Vector2 v) { return new Vector3(v.x, v.y, 0.0f); }
    public static Vector2 ToVector2(this Vector3 v) { return new Vector2(v.x, v.y); }
    public static Vector3 WithX(this Vector3 v, float x) { return new Vector3(x, v.y, v.z); }
    public static Vector3 WithY(this Vector3 v, float y) { return new Vector3(v.x, y, v.z); }
    public static Vector3 WithZ(this Vector3 v, float z) { return new Vector3(v.x, v.y, z); }
    public static Vector2 WithX(this Vector2 v, float x) { return new Vector2(x, v.y); }
    public static Vector2 WithY(this Vector2 v, float y) { return new Vector2(v.x, y); }
    /// <summary>
    /// Enumerates the sequence twice, once per axis, so a lazily computed sequence is evaluated
    /// twice. An empty sequence sums to zero.
    /// </summary>
    public static Vector2 Sum(this IEnumerable<Vector2> vectors)
    {
        var x = vectors.Sum(v => v.x);
        var y = vectors.Sum(v => v.y);
        return new Vector2(x, y);
    }

    /// <summary>
    /// Color is a struct, so the colour is copied, changed and written back; assigning to i.color.a
    /// directly would not compile.
    /// </summary>
    public static void SetAlpha(this Image i, float a)
    {
        Color newColor = i.color;
        newColor.a = a;
        i.color = newColor;
    }
    public static void SetAlpha(this SpriteRenderer s, float a)
    {
        Color newColor = s.color;
        newColor.a = a;
        s.color = newColor;
    }
    public static void SetAlpha(this Text t, float a)
    {
        Color newColor = t.color;
        newColor.a = a;
        t.color = newColor;
    }

    public static void PressButton(this Button button)
    {
        // Sends a submit event through the menu event system, so the button's submit handlers run
        // as if it were submitted from input.
        ExecuteEvents.Execute(button.gameObject, new BaseEventData(AC.KickStarter.playerMenus.EventSystem), ExecuteEvents.submitHandler);
    }

    public static Vector3 RandomPointInBounds(this Bounds bounds)
    {
        // Each axis is drawn with the float Random.Range, which can return either end. An axis of
        // zero size always yields its min.
        return new Vector3(
            UnityEngine.Random.Range(bounds.min.x, bounds.max.x),
            UnityEngine.Random.Range(bounds.min.y, bounds.max.y),
            UnityEngine.Random.Range(bounds.min.z, bounds.max.z)
        );
    }

    public static List<GameObject> GetChildren(this GameObject parent)
    {
        List<GameObject> children = new List<GameObject>();
        // Enumerating a Transform gives direct children only, in sibling order, inactive ones
        // included.
        foreach(Transform child in parent.transform)
        {
            children.Add(child.gameObject);
        }
        return children;
    }

    public static Color CreateColor(int hex)
    {
        Color result;
        // X6 pads to six hex digits, so 0xFF8000 becomes "#FF8000" and 0x80 becomes "#000080".
        ColorUtility.TryParseHtmlString("#" + hex.ToString("X6"), out result);
        return result;
    }

    /// <summary>
    /// The three easing curves map x in 0..1 to 0..1 and pass through 0.5 at the midpoint. For x =
    /// 0.25, Sine gives about 0.146, Quad 0.125 and Quint about 0.016.
    /// </summary>
    public static float EaseInOutSine(float x)
    {
        return -(Mathf.Cos(Mathf.PI * x) - 1) / 2;
    }
    public static float EaseInOutQuad(float x)
    {
        // Past the midpoint the curve mirrors the first half: x = 0.75 gives 1 - 0.5²/2 = 0.875.
        return x < 0.5f ? 2f * x * x : 1 - Mathf.Pow(-2f * x + 2, 2) / 2;
    }
    public static float EaseInOutQuint(float x)
    {
        return x < 0.5 ? 16 * x * x * x * x * x : 1 - Mathf.Pow(-2 * x + 2, 5) / 2;
    }

    public static bool HasExpression(this string text)
    {
        // Leading whitespace is ignored, so " [expression:Sad] Hi" also counts. Only the prefix is
        // tested, not whether the tag is closed.
        return text.Trim().StartsWith("[expression:");
    }

    public static float GetTextWidth(this Text text)
    {
        // Measures the width the whole string would need with the component's font settings, laid
        // out within its current rect size.
        TextGenerationSettings textSettings = text.GetGenerationSettings(text.rectTransform.rect.size);
        return new TextGenerator().GetPreferredWidth(text.text, textSettings);
    }
}
