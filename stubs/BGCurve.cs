// Stand-in for the BansheeGz BG Curve package (a curve of points; its math over them as a polyline), written from the calls in src/.
using System.Linq;
using UnityEngine;

namespace BansheeGz.BGSpline.Curve
{
    public class BGCurve : MonoBehaviour
    {
        BGCurvePoint[] points = new BGCurvePoint[0];

        /// <summary>The points, in order (elements may be replaced). Setting the array is the host's way to build the curve.</summary>
        public BGCurvePoint[] Points
        {
            get
            {
                // A clone shares the array with its original: it takes its own points, at the same local positions.
                if (points.Any(p => !ReferenceEquals(p.curve, this)))
                    points = points.Select(p => new BGCurvePoint(this, p.local, false)).ToArray();
                return points;
            }
            set => points = value;
        }
    }

    public class BGCurvePoint
    {
        internal readonly BGCurve curve;
        internal readonly Vector3 local;

        // A point keeps its position relative to the curve's transform.
        public BGCurvePoint(BGCurve curve, Vector3 position, bool useWorldCoordinates)
        {
            this.curve = curve;
            local = useWorldCoordinates ? curve.transform.InverseTransformPoint(position) : position;
        }
        public Vector3 PositionWorld => curve.transform.TransformPoint(local);
    }

    // Computed from the curve's current points at each call.
    public class BGCurveBaseMath
    {
        public enum Fields { PositionAndTangent }
        public class Config { public Config(Fields fields) { } }

        readonly BGCurve curve;
        public BGCurveBaseMath(BGCurve curve, Config config) { this.curve = curve; }

        Vector3[] Positions() => curve.Points.Select(p => p.PositionWorld).ToArray();

        // The length of the whole polyline (src passes -1 only).
        public float GetDistance(int pointIndex)
        {
            Vector3[] p = Positions();
            float length = 0f;
            for (int i = 0; i < p.Length - 1; i++) length += Vector3.Distance(p[i], p[i + 1]);
            return length;
        }

        // The point at that fraction (clamped to 0..1) of the total length.
        public Vector3 CalcPositionByDistanceRatio(float distanceRatio)
        {
            Vector3[] p = Positions();
            if (p.Length == 0) return Vector3.zero;
            float distance = Mathf.Clamp(distanceRatio, 0f, 1f) * GetDistance(-1);
            for (int i = 0; i < p.Length - 1; i++)
            {
                float segment = Vector3.Distance(p[i], p[i + 1]);
                if (distance <= segment && segment > 0f) return Vector3.Lerp(p[i], p[i + 1], distance / segment);
                distance -= segment;
            }
            return p[p.Length - 1];
        }

        // The point of the polyline closest to `point`, and its distance from the start along the polyline.
        public Vector3 CalcPositionByClosestPoint(Vector3 point, out float distance)
        {
            Vector3[] p = Positions();
            distance = 0f;
            if (p.Length == 0) return Vector3.zero;
            Vector3 best = p[0];
            float bestSqr = Vector3.Dot(point - best, point - best), start = 0f;
            for (int i = 0; i < p.Length - 1; i++)
            {
                Vector3 d = p[i + 1] - p[i];
                float segment = d.magnitude;
                float t = segment > 0f ? Mathf.Clamp(Vector3.Dot(point - p[i], d) / (segment * segment), 0f, 1f) : 0f;
                Vector3 onSegment = p[i] + d * t;
                float sqr = Vector3.Dot(point - onSegment, point - onSegment);
                if (sqr < bestSqr) { bestSqr = sqr; best = onSegment; distance = start + segment * t; }
                start += segment;
            }
            return best;
        }

        // The direction (normalized) of the segment at that distance from the start; at a point between two
        // segments, the one that starts there; past the end, the last one.
        public Vector3 CalcTangentByDistance(float distance)
        {
            Vector3[] p = Positions();
            Vector3 last = Vector3.zero;
            for (int i = 0; i < p.Length - 1; i++)
            {
                Vector3 d = p[i + 1] - p[i];
                float segment = d.magnitude;
                if (segment <= 0f) continue;
                last = d / segment;
                if (distance < segment) return last;
                distance -= segment;
            }
            return last;
        }
    }
}

namespace BansheeGz.BGSpline.Components
{
    // src/ only names this namespace in a using directive; a namespace needs a type to exist.
    internal static class NamespaceAnchor { }
}
