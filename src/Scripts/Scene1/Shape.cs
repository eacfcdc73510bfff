/*
 * Describes one shape and builds its mesh arrays: _data fills points with the base outline, and
 * makeObject turns it into vertices, triangle indices and line index pairs, with one ring at
 * height 0 for "2d" and otherwise two rings z apart joined by side faces.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shape
{
    public string id;
    public string shape;
    public string variante;
    public int? sides;
    public float? x, y, z;
    public bool? changeSides, changeX, changeY, changeZ;
    public bool premade;
    public List<string> exercises;

    public float[] points;
    public Vector3[] vertices;
    public int[] triangles;
    public int[] lines;

    public void setData(Shape o)
    {
        // Copies references, so the arrays and the exercises list end up shared with o.
        foreach (System.Reflection.FieldInfo f in typeof(Shape).GetFields())
        {
            f.SetValue(this, f.GetValue(o));
        }
    }

    // The outline of the base: a regular polygon with one side at the bottom, stretched to x by y and centred.
    public void _data()
    {
        // Premade shapes always regenerate their outline; others keep their points once set.
        if (!premade && points != null)
        {
            return;
        }

        int n = sides ?? 3;
        float[] p = new float[n * 2];
        for (int i = 0; i < n; i++)
        {
            // Starting at -90° + 180°/n puts one side at the bottom: n = 3 gives -30°, 90° and
            // 210°.
            float a = -Mathf.PI / 2 + Mathf.PI / n + 2 * Mathf.PI * i / n;
            p[i * 2] = Mathf.Cos(a);
            p[i * 2 + 1] = Mathf.Sin(a);
        }

        for (int axis = 0; axis < 2; axis++)
        {
            float min = float.MaxValue, max = float.MinValue;
            for (int i = axis; i < p.Length; i += 2)
            {
                min = System.Math.Min(min, p[i]);
                max = System.Math.Max(max, p[i]);
            }
            float size = (axis == 0 ? x : y) ?? 1f;
            for (int i = axis; i < p.Length; i += 2)
            {
                // Centres each axis and scales it to size: with n = 3 and y = 1, the sines -0.5,
                // 1, -0.5 become -0.5, 0.5, -0.5.
                p[i] = (p[i] - (min + max) / 2) / (max - min) * size;
            }
        }
        points = p;
    }

    public void makeObject()
    {
        _data();
        int n = points.Length / 2;
        bool flat = shape == "2d";
        float h = flat ? 0f : (z ?? 1f) / 2;
        int rings = flat ? 1 : 2;

        vertices = new Vector3[n * rings];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = new Vector3(points[i % n * 2], i < n ? -h : h, points[i % n * 2 + 1]);
        }

        List<int> t = new List<int>();
        List<int> l = new List<int>();
        for (int r = 0; r < rings; r++)
        {
            for (int i = 1; i < n - 1; i++)
            {
                // A fan of n - 2 triangles per ring, with the bottom wound opposite to the top.
                t.AddRange(r == 0 ? new[] { 0, i + 1, i } : new[] { n, n + i, n + i + 1 });
            }
            for (int i = 0; i < n; i++)
            {
                l.AddRange(new[] { r * n + i, r * n + (i + 1) % n });
            }
        }

        if (!flat)
        {
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                // Cube: 8 vertices, 4 cap plus 8 side triangles (12 in all) and 12 lines.
                t.AddRange(new[] { i, j, n + i, j, n + j, n + i });
                l.AddRange(new[] { i, n + i });
            }
        }

        triangles = t.ToArray();
        lines = l.ToArray();
    }

    public void refresh()
    {
        makeObject();
    }
}
