/*
 * Builds a mesh, a collider and a line overlay for a Shape. makeData either copies a given Shape
 * or parses a semicolon-separated string. In that string, key=value parts set o (with an optional
 * variant after ':'), x, y, z and s, and other parts are comma-separated number rows that become
 * points. refresh then has the Shape compute its geometry, writes vertices and triangles to the
 * mesh and collider, draws edges as a child "sides" mesh, and tilts "2d" shapes -90 degrees on X.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(Material))]
[RequireComponent(typeof(MeshCollider))]
public class shapeMaker : MonoBehaviour
{
    public Shape shape;
    GameObject go;
    Mesh mesh;
    MeshCollider mcol;

    readonly NumberStyles style = NumberStyles.Number | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowCurrencySymbol;

    [SerializeField]
    private Material linesMat;
    private readonly CultureInfo culture = CultureInfo.InvariantCulture;

    private GameObject lines;

    private void Awake()
    {
        go = gameObject;
        mesh = GetComponent<MeshFilter>().mesh;
        mcol = GetComponent<MeshCollider>();
    }

    /// <summary>
    /// Returns increase with the sign of def. For example, def -2 with increase 3 gives -3. A def
    /// of zero counts as positive.
    /// </summary>
    private float plusMinus(float def, float increase)
    {
        if (def < 0) return -increase;
        return increase;
    }

    public void makeData(string name = null, Shape obj = null, string _data = null)
    {
        // A new Shape replaces the old one on each call, so no earlier values carry over.
        shape = new Shape();

        if (obj != null)
        {
            shape.setData(obj);
            shape._data();
        }
        else
        {
            // _data must be non-null when obj is null. For example, "o=3d:b;x=2;1,2,3;4,5,6" gives
            // shape "3d", variante "b", x 2 and points {1,2,3,4,5,6}.
            string[] g = _data.Split(';');
            List<float> values = new List<float>();
            int columns = 0;
            foreach (string d in g)
            {
                if (d.Contains("="))
                {
                    // The first two characters pick the key. Unknown keys and values that fail to
                    // parse are skipped.
                    if (d.Substring(0, 2) == "o=")
                    {
                        string[] o = d.Substring(2).Split(':');
                        shape.shape = o[0];
                        if (o.Length > 1)
                        {
                            shape.variante = o[1];
                        }
                    }
                    else if (d.Substring(0, 2) == "x=" && float.TryParse(d.Substring(2), style, culture, out float x))
                    {
                        shape.x = x;
                    }
                    else if (d.Substring(0, 2) == "y=" && float.TryParse(d.Substring(2), style, culture, out float y))
                    { 
                        shape.y = y;
                    }
                    else if (d.Substring(0, 2) == "z=" && float.TryParse(d.Substring(2), style, culture, out float z))
                    { 
                        shape.z = z;
                    }
                    else if (d.Substring(0, 2) == "s=" && int.TryParse(d.Substring(2), style, culture, out int _sides))
                    {
                        shape.sides = _sides;
                    }
                    continue;
                }

                List<float> values2 = new List<float>();
                int n = 0;
                // Empty cells add 0. Cells that fail to parse still count toward n but add no
                // value.
                foreach (string v in d.Split(','))
                {
                    n++;
                    if (v == "")
                    {
                        values2.Add(0);
                        continue;
                    }
                    if (float.TryParse(v, style, culture, out float point))
                    {
                        values2.Add(point);
                    }
                }
                // The first numeric row fixes the column count. A later row with a different count
                // shows "ERROR 24" through console.startCountdown and stops parsing, keeping the
                // rows read before it.
                if (columns == 0)
                {
                    columns = n;
                }
                if (columns == n)
                {
                    values.AddRange(values2);
                }
                else
                {
                    console.Instance.startCountdown("ERROR 24", 5);
                    break;
                }

            }
            // points stays unset when no numeric rows were read.
            if (values.Count > 0)
            {
                shape.points = values.ToArray();
            }
            
            Debug.Log("Data created!");
        }

         
        try
        {
            refresh(true);
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

    }

    public void clear()
    {
        mesh.Clear();
        Destroy(lines);
    }

    public void refresh(bool setup = false)
    {
        // Rotation is zeroed before rebuilding, so only "2d" shapes end up turned -90 on X.
        go.transform.eulerAngles = new Vector3(0f, 0f, 0f);

        // setup true calls makeObject, which makeData uses for a new shape. Otherwise
        // Shape.refresh is called.
        if (setup)
        {
            shape.makeObject();
        }
        else
        {
            shape.refresh();
        }

        CreateMesh();
        makeLines();

        if (shape.shape == "2d")
        {
            go.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
        }
    }

    public void CreateMesh()
    {
        // Clearing first stops the new vertex array from being checked against the old triangle
        // indices.
        mesh.Clear();

        mesh.vertices = shape.vertices;

        mesh.triangles = shape.triangles;

        mesh.RecalculateNormals();
        // Reassigning sharedMesh makes the collider use the new geometry.
        mcol.sharedMesh = mesh;

        Debug.Log("Mesh created!");
    }

    private void makeLines()
    {
        // Each call replaces the previous "sides" child. clear() destroys it as well.
        if (lines != null)
        {
            Destroy(lines);
        }

        lines = new GameObject("sides");
        lines.transform.parent = go.transform;
        lines.transform.localScale = Vector3.one;
        lines.transform.localPosition = Vector3.zero;

        lines.AddComponent<MeshFilter>();

        Mesh m = lines.GetComponent<MeshFilter>().mesh;

        lines.AddComponent<MeshRenderer>();
        lines.GetComponent<MeshRenderer>().material = linesMat;
        
        m.vertices = shape.vertices;
        m.triangles = shape.triangles;
        // Replaces submesh 0's triangles with shape.lines as index pairs, so the renderer draws
        // only edges with linesMat.
        m.SetIndices(shape.lines, MeshTopology.Lines, 0);

        mesh.RecalculateNormals();
    }
}
