/*
 * Picks the hotspot whose on-screen direction from a center point best matches an input angle.
 * Each hotspot gets a signed angle measured clockwise from straight up; a hotspot to the right
 * gets +90. The list is then chained by proximity, the angle values are redistributed in chain
 * order, and crowded angles are pushed apart. The angle nearest the input wins. The angles list is
 * instance state that is rebuilt on every GetSelected call.
 */
using AC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HotspotSelector
{

    public HotspotSelector(float minSliceSizeInDegrees, float maxDistanceInDegrees)
    {
        this.maxDistanceInDegrees = maxDistanceInDegrees;
        this.minSliceSizeInDegrees = minSliceSizeInDegrees;
    }

    List<HotspotAngle> angles;
    private readonly float minSliceSizeInDegrees;
    private readonly float maxDistanceInDegrees;

    public Hotspot GetSelected(List<Hotspot> hotspots, Vector2 center, float inputAngle)
    {
        angles = hotspots.Select(x => new HotspotAngle(x, center)).OrderBy(x => x.signedAngle).ToList();

        ReorderBasedOnDistance();

        SpaceOut();

        // Compares wrapped differences, so 350 and -10 count as the same angle. An empty hotspot
        // list returns null.
        return angles.OrderBy(x => x.AngleDiffTo(inputAngle)).FirstOrDefault()?.hotspot;
    }

    private void ReorderBasedOnDistance()
    {
        if (angles.Count <= 1)
            return;

        // Builds a greedy chain starting at the smallest angle. Each step takes the remaining
        // hotspot with the lowest cost: the angle difference, which may be negative, plus the
        // horizontal gap weighted by 9 and the straight distance weighted by 4.
        List<HotspotAngle> sorted = angles.Skip(1).ToList();
        var current = angles.First();
        var ret = new List<HotspotAngle>() { current };
        while(sorted.Count > 0)
        {
            var closest = sorted.Select(x => new SortableItem<HotspotAngle, float>(x, x.signedAngle - current.signedAngle + XAxisDistance(current, x) * 9 + Vector2.Distance(current.position, x.position)*4f)).ToList()
                .OrderBy(x => x.sortValue).Select(x => x.item).First();
            ret.Add(closest);
            sorted.Remove(closest);
            current = closest;
        }
        angles = ret;
        UpdateAnglesBasedOnOrder();
    }

    private static float XAxisDistance(HotspotAngle current, HotspotAngle next)
    {
        const int yMax = 3;
        // The horizontal gap shrinks as the vertical gap grows and is zero once they are 3 units
        // apart. For example, dx 2 and dy 1.5 give 2 * (1 - 0.5) = 1.
        return Mathf.Abs(current.position.x - next.position.x) * (1 - Mathf.Lerp(0f, 1f, Mathf.Abs(current.position.y - next.position.y)/yMax));
    }

    private void UpdateAnglesBasedOnOrder()
    {
        bool changed = true;
        // Bubble-swaps only the angle values, so hotspots keep their chain order while the angles
        // ascend along it. Angles A=10, B=20, C=30 chained as A, C, B become A=10, C=20, B=30.
        while(changed)
        {
            changed = false;
            for (int i = 0; i < angles.Count - 1; i++)
            {
                var first = angles[i];
                var second = angles[i + 1];
                if (second.signedAngle < first.signedAngle)
                {
                    float savedAngle = first.signedAngle;
                    first.signedAngle = second.signedAngle;
                    second.signedAngle = savedAngle;
                    changed = true;
                }
            }
        }

    }

    private void SpaceOut()
    {
        if (angles.Count == 0)
            return;

        var sortedAngles = angles.OrderBy(x => x.signedAngle).ToList();
        var current = sortedAngles.First();
        float totalAddedAngle = 0;
        for (int i = 1; i < sortedAngles.Count; i++)
        {
            var angle = sortedAngles[i];
            var currentDifference = angle.signedAngle - current.signedAngle;
            // Each push happens before the angle becomes current, so pushes cascade. With a
            // 20-degree minimum, angles 0, 5, 50 become 0, 20, 50.
            if (currentDifference < minSliceSizeInDegrees)
            {
                totalAddedAngle = minSliceSizeInDegrees - currentDifference;
                angle.AddAngle(totalAddedAngle);
            }
            current = angle;
        }
        // The shift is half of the last push only, so in that example every angle moves by -7.5.
        // Angles are not wrapped here; AngleDiffTo later handles values beyond 180.
        var shiftAmount = -totalAddedAngle / 2;
        foreach (var x in sortedAngles) { x.AddAngle(shiftAmount); }

        angles = sortedAngles;
    }

    class HotspotAngle
    {
        public readonly Hotspot hotspot;
        public float signedAngle;

        public Vector2 position
        {
            get
            {
                if (hotspot.customControllerIconPos != null)
                {
                    return hotspot.customControllerIconPos.position.ToVector2();
                }
                else
                {
                    return hotspot.highlight.transform.position.ToVector2();
                }
            }
        }
        
        public float unsignedAngle
        {
            get
            {
                return Mathf.Abs(signedAngle);
            }
        }

        public HotspotAngle(Hotspot hotspot, Vector2 center)
        {
            this.hotspot = hotspot;
            var fromCenter = position - center;
            var dirFromCenter = fromCenter.normalized;
            signedAngle = Vector2.SignedAngle(dirFromCenter, Vector2.up);
        }

        public void AddAngle(float diff)
        {
            signedAngle = signedAngle + diff;
        }

        public float AngleDiffTo(float angle)
        {
            return Mathf.Abs(Mathf.DeltaAngle(signedAngle, angle));
        }
    }
}
