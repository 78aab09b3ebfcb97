/*
 * Lays out hotspot labels once after the scene starts. One second in, it collects every
 * switched-on AC hotspot and merges those with the same label whose centers lie close together
 * into groups. Each group then takes text, point and line UI elements from the children of Texts,
 * Points and Lines. After a frame it sizes the groups, nudges their points apart inside each
 * hotspot collider, and picks above/below and sideways text offsets from neighbouring groups. A
 * physics loop then pushes text colliders apart, one pass per fixed update, until none overlaps a
 * collider on the HotspotHighlight layer; HotspotGroups, built in GatherHotspots, is the state
 * every later step reads.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HeathenEngineering.Core.UIX.Extensions;
using System;

public class HotspotAutoLayout : MonoBehaviour
{
    /// <summary>
    /// Ratio between world units and canvas units: PlaceTexts divides canvas text sizes by it to
    /// get a world range, and HotspotHighlight multiplies world offsets by it.
    /// </summary>
    public const float CanvasScaling = 20;
    /// <summary>
    /// Maps a distance, scaled to 0..1 of the affecting range, to a push strength; both point
    /// spreading and text placement evaluate it.
    /// </summary>
    public AnimationCurve TextOffsetDistanceAffect;
    private List<HotspotGroup> HotspotGroups;
    public Transform Texts;
    public Transform Points;
    public Transform Lines;
    /// <summary>
    /// Hotspots join a group only when labels match and the group's center distance is below this,
    /// in world units.
    /// </summary>
    private int maxCombineDistance = 3;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        // GatherHotspots runs to its end, including its one-frame wait, before the overlap loop
        // starts.
        yield return GatherHotspots();
        yield return SpaceOutRoutine();
    }
    private List<HotspotGroup> CombineHotspots(List<AC.Hotspot> hotspots)
    {
        // Colliders and centers are lists parallel to hotspots, so index i refers to the same
        // hotspot in all three.
        var hotspotColliders = hotspots.Select(x => x.GetComponent<Collider2D>()).ToList();

        var centers = hotspotColliders.Select(GetCenter).ToList();

        // Combine hotspots that share the same label
        // and whose centers are closer than `maxCombineDistance`
        List<HotspotGroup> hotspotGroups = new List<HotspotGroup>();
        for (int i = 0; i < hotspots.Count; i++)
        {
            var hotspotLabel = hotspots[i].GetFullLabel(AC.Options.GetLanguage());
            // The first matching group wins; a hotspot matching none starts a new group, so group
            // order follows the order FindObjectsOfType returns.
            var hotspotGroup = hotspotGroups
                .FirstOrDefault(x =>
                    x.Label == hotspotLabel &&
                    x.CenterDistance(centers[i]) < maxCombineDistance);

            if (hotspotGroup == null)
            {
                hotspotGroup = new HotspotGroup(hotspotLabel);
                hotspotGroups.Add(hotspotGroup);
            }

            hotspotGroup.Add(hotspots[i], hotspotColliders[i], centers[i]);
        }

        return hotspotGroups.ToList();
    }

    private IEnumerator GatherHotspots()
    {
        var texts = Texts.GetComponentsInChildren<Text>().ToList();
        var points = Points.GetComponentsInChildren<Image>().ToList();
        var lines = Lines.GetComponentsInChildren<Image>().ToList();

        // Every text and point is hidden first, so only the ones groups take afterwards can show.
        foreach (var text in texts)
            text.gameObject.SetActive(false);
        foreach (var point in points)
            point.gameObject.SetActive(false);

        // Only hotspots that are switched on are laid out, and HotspotGroups is replaced on each
        // call.
        HotspotGroups = CombineHotspots(UnityEngine.Object.FindObjectsOfType<AC.Hotspot>().Where(x => x.IsOn()).ToList());

        foreach (var hg in HotspotGroups)
        {
            // The same three lists go to each group in turn, in group order.
            hg.TakeText(texts);
            hg.TakePoints(points);
            hg.TakeLines(lines);
        }

        // Wait for one frame before reading sizes
        yield return null;

        foreach (var hg in HotspotGroups)
            hg.SetSizes();

        // First move points away slightly from eachother
        foreach (var hg in HotspotGroups)
            MoveHotspotPointsAwayFromEachother(hg);

        // Then place texts as far as possible
        foreach (var hg in HotspotGroups)
            PlaceTexts(hg);
    }
    private void MoveHotspotPointsAwayFromEachother(HotspotGroup hg)
    {
        var totalOffset = Vector2.zero;

        // Get all other hotspot points
        var allPoints = HotspotGroups.SelectMany(x => x.HotspotCenters).ToList();

        for (int i = 0; i < hg.HotspotCenters.Count; i++)
        {
            var currPoint = hg.HotspotCenters[i];
            var currCollider = hg.HotspotColliders[i];

            //Compute the sum off all the vector of points affecting the current point.
            //On that vector we take magnitute and put it through the curve
            //which then decides how much the offset will be
            foreach (var otherPoint in allPoints)
            {
                // Vector2 equality is approximate, so this skips the point itself and any other
                // point at the same spot.
                if (otherPoint == currPoint)
                    continue;

                var diffVector = currPoint - otherPoint;
                var magnitude = diffVector.magnitude;
                // Only points within 2 world units push; magnitude / range feeds the curve a 0..1
                // input, e.g. a neighbour 0.5 away reads the curve at 0.25.
                var range = 2;
                if (magnitude > range)
                    continue;

                totalOffset += (diffVector.normalized) * TextOffsetDistanceAffect.Evaluate(magnitude / range);
            }

            var colliderBounds = currCollider.bounds;

            //Don't allow to go to the border and be not visible
            colliderBounds.Expand(-Mathf.Min(colliderBounds.size.x, colliderBounds.size.y) * 0.5f);

            //Find the closest point on collider from our offset
            var closestPoint = colliderBounds.ClosestPoint(currPoint + totalOffset.normalized).ToVector2();

            hg.HotspotCenters[i] = closestPoint;
        }

        hg.UpdatePoints();
    }
    /// <summary>
    /// Chooses on which side of its point a group's text goes, from the groups whose texts lie
    /// within reach of this one.
    /// </summary>
    private void PlaceTexts(HotspotGroup hg)
    {
        var totalOffset = Vector2.zero;

        int totalAffectCounter = 0;

        foreach (var other in HotspotGroups)
        {
            if (other == hg)
                continue;

            var diffVector = hg.FinalTextPosition - other.FinalTextPosition;
            var magnitude = diffVector.magnitude;
            // Mixes the other text's x size with this text's y size, converted to world units;
            // e.g. 60 and 20 give (60 + 20) / 20 = 4.
            var range = (other.TextSize.x + hg.TextSize.y) / CanvasScaling;

            if (magnitude > range)
                continue;

            totalOffset += (diffVector.normalized) * TextOffsetDistanceAffect.Evaluate(magnitude / range);

            totalAffectCounter++;
        }

        if (totalAffectCounter > 0)
        {
            // The total is at most 1 long after this, so the horizontal offset below stays within
            // plus or minus 0.8.
            totalOffset = Vector2.ClampMagnitude(totalOffset, 1);
        }

        // A y of exactly 0, as when no neighbour is near, places the text below.
        hg.VerticalTextOffset = totalOffset.y > 0 ? TextOffset.Above : TextOffset.Below;

        float hStrenght = 0.8f;
        // E.g. a total of (0.5, 0.3) puts the text above with a horizontal offset of 0.4.
        hg.HorizontalTextOffset = totalOffset.x * hStrenght;

        hg.UpdatePoints();
    }

    /// <summary>
    /// Box colliders use their offset; polygon colliders use a child named HotspotCenter if
    /// present, else Extensions.Sum of the points divided by their count plus the collider offset;
    /// any other collider type gets the bare transform position. The offset is added without
    /// rotation or scale.
    /// </summary>
    public static Vector2 GetCenter(Collider2D hCollider)
    {
        Vector2 offset = Vector2.zero;

        if (hCollider is BoxCollider2D boxColl)
            offset = boxColl.offset;
        else if (hCollider is PolygonCollider2D polygonColl)
        {
            var centerT = hCollider.transform.Find("HotspotCenter");

            if (centerT != null)
                offset = centerT.transform.localPosition;
            else
                offset = Extensions.Sum(polygonColl.points) / polygonColl.points.Length + polygonColl.offset;
        }

        return hCollider.transform.position.ToVector2() + offset;
    }

    private IEnumerator SpaceOutRoutine()
    {
        bool anyOverlap = true;

        yield return new WaitForFixedUpdate();

        // i / 20 is integer division, so the value passed is 1 for passes 0 to 19 and 0 from pass
        // 20 on; passes continue until SpaceOut reports no overlap.
        for (int i = 0; anyOverlap; i++)
        {
            anyOverlap = SpaceOut(1 - Mathf.Min(1, i / 20));
            foreach (var hg in HotspotGroups)
                hg.UpdateLines();
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Runs one push pass over every group's text collider and reports whether any overlapped
    /// something on the HotspotHighlight layer.
    /// </summary>
    private bool SpaceOut(float tryHardRatio)
    {
        bool anyOverlap = false;

        // Only ten overlaps per text fit; OverlapCollider returns how many slots it filled.
        var overlapResults = new Collider2D[10];
        var filter = new ContactFilter2D();
        filter.SetLayerMask(LayerMask.GetMask("HotspotHighlight"));

        foreach (var group in HotspotGroups)
        {
            var col = group.TextCollider;
            var overlaps = Physics2D.OverlapCollider(col, filter, overlapResults);

            Vector2 offset = Vector2.zero;
            Vector2 averageClosest = Vector2.zero;

            for (int i = 0; i < overlaps; i++)
            {
                var overlapped = overlapResults[i];
                ColliderDistance2D distance = col.Distance(overlapped);
                // While colliders overlap, distance is negative and normal points from this
                // collider toward the other, so the product points away from the other; each
                // overlap adds half of that separation.
                averageClosest += (distance.distance * distance.normal) / 2;
                anyOverlap = true;
            }

            // Any overlap moves the text at least 0.1 units; with no overlaps the vector stays
            // zero, since normalizing zero gives zero.
            offset += averageClosest.normalized * Mathf.Max(0.1f, averageClosest.magnitude);
            offset = offset.normalized * offset.magnitude;


            if (offset.magnitude > 0)
                group.TextCollisionOffset += new Vector2(offset.x, offset.y);

            group.UpdatePoints();
            group.UpdateLines();
        }

        return anyOverlap;
    }
}
