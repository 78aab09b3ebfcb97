/*
 * Lays out one label shared by several hotspots: a pooled text, one point per hotspot, and lines
 * from points to the label. Pooled UI objects are taken from shared lists and removed, so each
 * later group gets the rest. Hotspots go in through Add first. TakeText must come before SetSizes
 * and TakePoints, which use Text and TextSize. TakeLines comes after TakePoints, since it takes
 * one line per point.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class HotspotGroup
{
    public string Label;

    public Text Text;
    public Vector2 TextSize;
    public Vector2 FinalTextPosition => TextHotspotOffset + TextCollisionOffset;
    public BoxCollider2D TextCollider;
    public float HorizontalTextOffset;
    public TextOffset VerticalTextOffset;

    public List<Hotspot> Hotspots = new List<Hotspot>();
    public List<Collider2D> HotspotColliders = new List<Collider2D>();
    public List<Vector2> HotspotCenters = new List<Vector2>();
    public List<Image> Points;
    public List<Image> Lines;

    private const float drawLineMinDistance = 0.50f;
    private const int horizontalSpacing = 1;
    private const int verticalSpacing = 0;

    /// <summary>
    /// Offsets from label collisions are added to the hotspot-based offset to give
    /// FinalTextPosition.
    /// </summary>
    public Vector2 TextCollisionOffset;
    public Vector2 TextHotspotOffset;

    public HotspotGroup(string label)
    {
        Label = label;
    }

    public void TakeText(List<Text> availableTexts)
    {
        // First throws when no texts are left.
        Text = availableTexts.First();
        Text.text = Label;
        Text.gameObject.SetActive(true);
        TextCollider = Text.GetComponent<BoxCollider2D>();
        availableTexts.RemoveAt(0);
    }

    public void TakePoints(List<Image> availablePoints)
    {
        // Points match hotspots by index, so point i sits at HotspotCenters[i].
        Points = availablePoints.Take(Hotspots.Count).ToList();
        UpdatePoints();
        availablePoints.RemoveRange(0, Hotspots.Count);
    }

    public void UpdatePoints()
    {
        for (int i = 0; i < Points.Count; i++)
        {
            Points[i].gameObject.SetActive(true);
            Points[i].transform.position = new Vector3(HotspotCenters[i].x, HotspotCenters[i].y, 1f);
        }

        var pr = GetPointsRect();
        // Half the text width times HorizontalTextOffset, divided by 20 below. A width of 100 with
        // offset 1 moves the label 2.5 units.
        var horizontalOffsetInPixels = this.TextSize.x / 2f * HorizontalTextOffset;
        // Height of the points box plus half the text height over 20. With height 0 and text
        // height 20 this is 0.5, placing the label 0.55 above or 0.5 below.
        var verticalOffsetInPixels = pr.height + TextSize.y / 2f / 20f;
        var verticalOffsetModifier = VerticalTextOffset == TextOffset.Above 
            ? verticalOffsetInPixels + 0.05f 
            : -verticalOffsetInPixels;

        TextHotspotOffset = pr.center + new Vector2(horizontalOffsetInPixels / 20f, verticalOffsetModifier);

        Text.transform.position = TextCollisionOffset.ToVector3() + TextHotspotOffset.ToVector3().WithZ(1f);
    }

    public void TakeLines(List<Image> availableLines)
    {
        Lines = availableLines.Take(Points.Count).ToList();
        availableLines.RemoveRange(0, Points.Count);
    }

    public void UpdateLines()
    {
        for (int i = 0; i < Lines.Count; i++)
        {
            RectTransform lineTransform = Lines[i].rectTransform;
            Image point = Points[i];
            // Vector from the point to the label. Below 0.5 units the line is hidden.
            Vector2 distance = FinalTextPosition - point.transform.position.ToVector2();
            
            if (distance.magnitude < drawLineMinDistance)
            {
                Lines[i].gameObject.SetActive(false);
                continue;
            }
            else
            {
                Lines[i].gameObject.SetActive(true);

                // apply position before calculations
                lineTransform.position = point.transform.position.WithZ(1f);

                Vector2 dirInverse = distance.normalized;
                lineTransform.rotation = Quaternion.Euler(0f, 0f, Mathf.Rad2Deg * Mathf.Atan2(dirInverse.y, dirInverse.x));
                lineTransform.sizeDelta = new Vector2(distance.magnitude * 20, 1f);
            }
        }
    }
    public void SetSizes()
    {
        var tg = new TextGenerator();
        var settings = Text.GetGenerationSettings(Text.rectTransform.rect.size);

        // The preferred size of the label in the text's current settings, plus 1 of horizontal
        // spacing.
        TextSize = new Vector2(
            tg.GetPreferredWidth(Label, settings) + horizontalSpacing,
            tg.GetPreferredHeight(Label, settings) + verticalSpacing);
        // The collider is 1 shorter than the text and shifted up by 1.
        TextCollider.size = TextSize + new Vector2(0, -1);
        TextCollider.offset = new Vector2(0 , 1);
    }

    public void Add(Hotspot hotspot, Collider2D collider, Vector2 center)
    {
        Hotspots.Add(hotspot);
        HotspotColliders.Add(collider);
        HotspotCenters.Add(center);
    }

    /// <summary>
    /// Bounding box of the placed points, read from their transforms, so UpdatePoints must place
    /// them first.
    /// </summary>
    public Rect GetPointsRect()
    {
        float xMin = float.MaxValue;
        float yMin = float.MaxValue;
        float xMax = float.MinValue;
        float yMax = float.MinValue;

        foreach (var hotspotCenter in Points.Select(x => x.transform.position))
        {
            xMin = Mathf.Min(xMin, hotspotCenter.x);
            yMin = Mathf.Min(yMin, hotspotCenter.y);
            xMax = Mathf.Max(xMax, hotspotCenter.x);
            yMax = Mathf.Max(yMax, hotspotCenter.y);
        }

        return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }
    
    public float CenterDistance(Vector2 center)
    {
        // Nearest hotspot center to the given point; Enumerable.Min throws if no hotspots were
        // added.
        return HotspotCenters.Min(x => (x - center).magnitude);
    }
}
