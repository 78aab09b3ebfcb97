/*
 * Turns a requested move target into a position a character may go to on the scene nav mesh. A
 * target inside a hole marked with AdditiveHole is returned unchanged. A target inside another
 * hole is moved onto the hole edge crossed on the way, with a small slide along that edge. Any
 * other target becomes the nav mesh's closest point. The static activePolygon is shared state: it
 * has to be set to the polygon being examined before Point is called, which
 * GetClosestColliderEdgePosition does before FindClosestEdge and IsInCorner run.
 */
using System.Linq;
using UnityEngine;

namespace AC
{
    public static class ControllerNavigationValidator
    {
        static PolygonCollider2D activePolygon;
        public static Vector3 GetValidNavMeshPosition(Vector3 transformPosition, Vector3 targetPosition)
        {

            var navMesh = KickStarter.sceneSettings.navMesh;

            // Get closest navMesh position to target position.
            Vector2 closest = navMesh.ClosestPoint(targetPosition).Position;

            // Marked holes are checked in a separate pass first, so an overlapping ordinary hole
            // cannot take precedence.
            foreach (var polygon in navMesh.polygonColliderHoles.Where(x => x != null && x.GetComponent<AdditiveHole>()))
            {
                if (polygon != null && polygon.OverlapPoint(targetPosition))
                {
                    activePolygon = polygon;
                    return targetPosition;//Additive hole allows target position anywhere within it.
                }
            }
            foreach (PolygonCollider2D polygon in navMesh.polygonColliderHoles)
            {
                if (polygon != null && polygon.OverlapPoint(targetPosition))
                {
                    activePolygon = polygon;
                    return GetClosestColliderEdgePosition(polygon, transformPosition, targetPosition);
                }
            }

            activePolygon = null;
            // Position from navMesh.ClosestPoint for the target, computed before the hole checks.
            return closest;
        }

        /// <summary>
        /// Wraps the index both ways: with 4 points, Point(-1) is points[3] and Point(5) is
        /// points[1]. Points are in the collider's local space.
        /// </summary>
        private static Vector2 Point(int index)
        {
            return activePolygon.points[(index + activePolygon.points.Length) % activePolygon.points.Length];
        }

        private static Vector3 GetClosestColliderEdgePosition(PolygonCollider2D polygon, Vector3 transformPosition, Vector3 targetPosition)
        {
            activePolygon = polygon;
            // toTarget is the intended movement; the edge it crosses becomes the one the character
            // slides along.
            var currentPosition = transformPosition.ToVector2();
            var toTarget = targetPosition.ToVector2() - currentPosition;
            var result = FindClosestEdge(polygon, currentPosition, toTarget);
            if (!result.HasFoundClosest)
            {
                // With no edge crossed within range the character stays where it is.
                return transformPosition;
            }

            var edgeDir = result.Edge.normalized;
            var dot = Vector2.Dot(toTarget.normalized, edgeDir);
            // Projects the move direction onto the edge: moving at 60 degrees to the edge gives
            // dot 0.5 and a step of 0.1 along it. Moving against the edge direction gives a
            // negative dot and a step the other way.
            var slideStep = edgeDir * dot * 0.2f; //Push pull the character slightly by the direction the player is moving.

            if (IsInCorner(result))
            {
                //Shorten the step to the bevelOffset with middle of edge as the orign.
                var middle = result.StartPoint + result.Edge / 2;
                var distanceToMiddle = result.ClosestPoint - middle + slideStep;
                // Amount by which the stepped point would pass the nearer end of the edge.
                // Example: edge length 2, closest point 0.95 from the middle, step 0.2 toward the
                // end: distance 1.15, bevelOffset 0.15, step clamped to 0.05.
                var bevelOffset = distanceToMiddle.magnitude - result.Edge.magnitude / 2;

                if (bevelOffset > 0)
                {
                    slideStep = Vector2.ClampMagnitude(slideStep, slideStep.magnitude - bevelOffset);
                }
            }

            // Vector2 sum widened to Vector3, so z of the result is 0.
            return result.ClosestPoint + slideStep;
        }

        /// <summary>
        /// Tests every edge, including the closing edge from the last point back to the first. It
        /// keeps the crossing nearest to the current position by squared distance; only the
        /// collider transform's position is added, so the points are shifted but not rotated or
        /// scaled.
        /// </summary>
        private static ClosestEdge FindClosestEdge(PolygonCollider2D polygon, Vector2 currentPosition, Vector2 toTarget)
        {
            var offset = polygon.transform.position.ToVector2();
            var closestEdge = new ClosestEdge();
            var shortestDist = float.MaxValue;

            for (var i = 0; i < polygon.points.Length; i++)
            {
                var start = Point(i) + offset;
                var edge = Point(i + 1) + offset - start;

                var intersection = LineLineIntersection(start, edge, currentPosition, toTarget);
                if (intersection != null)
                {
                    var intersectDist = (intersection.Value.ToVector2() - currentPosition).sqrMagnitude;
                    if (intersectDist < shortestDist)
                    {
                        shortestDist = intersectDist;
                        closestEdge.StartPoint = start;
                        closestEdge.Edge = edge;
                        closestEdge.ClosestPoint = intersection.Value;
                        closestEdge.HasFoundClosest = true;
                        closestEdge.Index = i;
                    }
                }
            }

            // A nearest crossing more than 0.8 units away is reported as not found.
            if (Vector2.Distance(closestEdge.ClosestPoint, currentPosition) > .8f)
            {
                closestEdge.HasFoundClosest = false;//Some edges will be too far away compared to others.
            }
            return closestEdge;
        }

        /// <summary>
        /// Picks the edge endpoint nearer the crossing and takes the neighbouring edge's direction
        /// at that end, ordered as incoming then outgoing. Returns true when the turn from a to b
        /// is clockwise, i.e. the z of their cross product is negative.
        /// </summary>
        private static bool IsInCorner(ClosestEdge result)
        {
            var startDist = result.StartPoint - result.ClosestPoint;
            var endDist = result.StartPoint + result.Edge - result.ClosestPoint;

            Vector2 a;
            Vector2 b;
            if (startDist.sqrMagnitude < endDist.sqrMagnitude)
            {
                a = (Point(result.Index) - Point(result.Index - 1)).normalized;
                b = result.Edge.normalized;
            }
            else
            {
                a = result.Edge.normalized;
                b = (Point(result.Index + 2) - Point(result.Index + 1)).normalized;
            }

            return Vector3.Cross(a, b).z < 0;
        }

        /// <summary>
        /// The edge, from linePoint1 along lineVec1, is bounded to s in [0, 1], while the second
        /// line is unbounded in both directions. Inputs must be coplanar and not parallel, which
        /// holds for non-parallel 2D vectors with z = 0. Example: edge (0,0) + (2,0) and line
        /// (1,-1) + (0,2) give crossA (0,0,4), apX (0,0,2), s = 8/16 = 0.5, point (1,0).
        /// </summary>
        private static Vector3? LineLineIntersection(Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
        {
            var betweenPoints = linePoint2 - linePoint1;
            var crossA = Vector3.Cross(lineVec1, lineVec2);

            var apX = Vector3.Cross(betweenPoints, lineVec2);
            if (Mathf.Abs(Vector3.Dot(betweenPoints, crossA)) < 0.0001f && crossA.sqrMagnitude > 0.0001f)
            {
                var s = Vector3.Dot(apX, crossA) / crossA.sqrMagnitude;
                if (s >= 0 && s <= 1) // Only intersect if within line segment.
                {
                    return linePoint1 + (lineVec1 * s);
                }
            }

            return null;
        }

        /// <summary>
        /// Result of FindClosestEdge: Index is the start vertex of the edge, Edge runs from
        /// StartPoint to the next vertex, and ClosestPoint is where the movement line crosses it.
        /// </summary>
        private class ClosestEdge
        {
            public bool HasFoundClosest = false;
            public Vector2 StartPoint;
            public Vector2 Edge;
            public Vector2 ClosestPoint;
            public int Index;
        }
    }
}
