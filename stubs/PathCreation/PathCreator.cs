// Stand-in for PathCreation (Bezier Path Creator): a path component holding its points, and the world-space polyline path through them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    /// <summary>
    /// Paths here are straight polylines through the listed points, whereas the library's
    /// PathCreator holds a Bezier path and samples it into a VertexPath.
    /// </summary>
    public enum EndOfPathInstruction { Loop, Reverse, Stop }

    public class PathCreator : MonoBehaviour
    {
        /// <summary>The path's points in this object's local space, set by the scene.</summary>
        public List<Vector3> points = new List<Vector3>();
        public bool isClosed;

        /// <summary>The path through the points in world space, as the object is placed now.</summary>
        public VertexPath path
        {
            // Builds a new VertexPath on each read, whereas the library keeps a cached one.
            get
            {
                List<Vector3> world = new List<Vector3>();
                foreach (Vector3 p in points) world.Add(transform.TransformPoint(p));
                return new VertexPath(world, isClosed);
            }
        }
    }

    public class VertexPath
    {
        private readonly Vector3[] vertices;
        private readonly float[] distances;
        public readonly float length;

        public VertexPath(IList<Vector3> points, bool closed)
        {
            int n = points.Count + (closed && points.Count > 1 ? 1 : 0);
            vertices = new Vector3[n];
            distances = new float[n];
            for (int i = 0; i < n; i++)
            {
                vertices[i] = points[i % points.Count];
                if (i > 0) distances[i] = distances[i - 1] + Vector3.Distance(vertices[i - 1], vertices[i]);
            }
            length = n > 0 ? distances[n - 1] : 0f;
            NumPoints = points.Count;
        }

        public int NumPoints { get; private set; }

        public Vector3 GetPoint(int index) { return vertices[index]; }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (vertices.Length < 2) return vertices.Length == 1 ? vertices[0] : Vector3.zero;
            float d = Wrap(length > 0f ? dst / length : 0f, endOfPathInstruction) * length;
            int i = Segment(d);
            float seg = distances[i + 1] - distances[i];
            return Vector3.Lerp(vertices[i], vertices[i + 1], seg > 0f ? (d - distances[i]) / seg : 0f);
        }

        /// <summary>
        /// Gives the straight segment's direction, which changes abruptly at vertices, whereas the
        /// library interpolates its stored tangents.
        /// </summary>
        public Vector3 GetDirectionAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (vertices.Length < 2) return Vector3.zero;
            int i = Segment(Wrap(length > 0f ? dst / length : 0f, endOfPathInstruction) * length);
            return (vertices[i + 1] - vertices[i]).normalized;
        }

        /// <summary>Distance along the path of the path point nearest to the given world point.</summary>
        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            float best = float.MaxValue, bestDist = 0f;
            for (int i = 0; i + 1 < vertices.Length; i++)
            {
                Vector3 a = vertices[i], ab = vertices[i + 1] - a;
                float sq = ab.sqrMagnitude;
                float f = sq > 0f ? Mathf.Clamp01(Vector3.Dot(worldPoint - a, ab) / sq) : 0f;
                float gap = (a + ab * f - worldPoint).sqrMagnitude;
                if (gap < best) { best = gap; bestDist = distances[i] + (distances[i + 1] - distances[i]) * f; }
            }
            return bestDist;
        }

        private static float Wrap(float t, EndOfPathInstruction instruction)
        {
            switch (instruction)
            {
                case EndOfPathInstruction.Loop: return t - (float)Math.Floor(t);
                case EndOfPathInstruction.Reverse: float m = t - 2f * (float)Math.Floor(t / 2f); return m <= 1f ? m : 2f - m;
                default: return Mathf.Clamp01(t);
            }
        }

        private int Segment(float d)
        {
            int i = 0;
            while (i < vertices.Length - 2 && distances[i + 1] <= d) i++;
            return i;
        }
    }
}
