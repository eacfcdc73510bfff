/*
 * Builds a list of exercise buttons from readJson.Instance.shapesList in Awake, first from the
 * "_2d" id array and then from "_3d". Each id is looked up in shapesList. Entries that have
 * neither "data" nor "changeSides" become a prefab instance with a Shape filled from the keys s,
 * x, y, z, o and calculate. Each instance gets its own render-texture preview drawn by its
 * shapeMaker. Clicking it hides the first child of this component's object and builds the same
 * Shape in createShape's shapeMaker.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class makeExerciseOption : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private GameObject content;

    /// <summary>
    /// These flags choose which id arrays sideList reads. Both start true.
    /// </summary>
    private bool _2d = true;
    private bool _3d = true;
    private bool made = false;

    /// <summary>
    /// With InvariantCulture, "2.5" parses as 2.5 on any device locale. A key that fails to parse
    /// leaves that Shape field unchanged.
    /// </summary>
    private readonly NumberStyles style = NumberStyles.Number | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowCurrencySymbol;
    private readonly CultureInfo culture = CultureInfo.InvariantCulture;

    private void Awake()
    {
        if (!made)
        {
            sideList();
        }
        made = true;
    }

    public void sideList()
    {

        // An exception from either list, such as a missing Instance, is logged and ends sideList.
        // A failure in "_2d" therefore also skips "_3d".
        try
        {
            if (_2d)
            {
                makeList(readJson.Instance.shapesList["_2d"], true, null, true);
            }

            if (_3d)
            {
                makeList(readJson.Instance.shapesList["_3d"], true, null, true);
            }
        }
        catch(Exception e)
        {
            Debug.Log(e);
        }

    }

    private void makeList(SimpleJSON.JSONNode _data = null, bool premade = false, string title = null, bool save = true)
    {
        // Returns without adding buttons when the node compares equal to "".
        if (_data == "")
        {
            return;
        }
        for (int i = 0; i < _data.Count; i++)
        {
            Shape shape = new Shape();
            string id = _data[i];
            
            // Only the part after the first colon is kept when one is present. For example, "a:b"
            // gives "b" and "a:b:c" also gives "b".
            string[] s = id.Split(':');
            if (s.Length > 1)
            {
                id = s[1];
            }

            

            SimpleJSON.JSONNode d = readJson.Instance.shapesList[id];
            if (d != null)
            {
                shape.id = id;

                // Entries with a "data" or "changeSides" key get no button.
                if (d["data"] == null && d["changeSides"] == null)
                {
                    GameObject go = Instantiate(prefab);

                    if (d["s"] != null && int.TryParse(d["s"], style, culture, out int _side))
                    {
                        shape.sides = _side;
                    }

                    if (d["x"] != null && float.TryParse(d["x"], style, culture, out float _x))
                    {
                        shape.x = _x;
                    }

                    if (d["y"] != null && float.TryParse(d["y"], style, culture, out float _y))
                    {
                        shape.y = _y;
                    }

                    if (d["z"] != null && float.TryParse(d["z"], style, culture, out float _z))
                    {
                        shape.z = _z;
                    }

                    if (d["o"] != null)
                    {
                        shape.shape = d["o"];
                    }

                    if (d["changeSides"] != null)
                    {
                        shape.changeSides = true;
                    }

                    if (d["changeX"] != null)
                    {
                        shape.changeX = true;
                    }

                    if (d["changeY"] != null)
                    {
                        shape.changeY = true;
                    }

                    if (d["changeZ"] != null)
                    {
                        shape.changeZ = true;
                    }

                    shape.premade = premade;

                    // Called after the size, shape and change fields are set, so it sees all of
                    // them.
                    shape._data();

                    if (d["calculate"] != null)
                    {
                        shape.exercises = new System.Collections.Generic.List<string>();
                        for (int e = 0; e < d["calculate"].Count; e++)
                        {
                            shape.exercises.Add(d["calculate"][e]);
                        }
                    }

                    exercises exer = go.GetComponent<exercises>();
                    // Each option gets its own 256x256 ARGB32 RenderTexture with a 16-bit depth
                    // buffer. The camera renders into it and the image displays it.
                    exer.texture = new RenderTexture(256, 256, 16, RenderTextureFormat.ARGB32);
                    exer.cam.targetTexture = exer.texture;
                    exer.img.texture = exer.texture;

                    exer.text.GetComponent<getLanguage>().id = id;


                    // Passing a Shape rather than a string sends makeData down its setData path,
                    // so no text parsing happens here.
                    exer.shapeMaker.makeData(null, shape);

                    // The lambda captures this iteration's shape, so each button rebuilds its own
                    // shape. The target objects are found with FindObjectOfType at click time.
                    go.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        FindObjectOfType<makeExerciseOption>().gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        FindObjectOfType<createShape>().ms.makeData(null, shape);
                    });

                    go.transform.SetParent(content.transform);
                    // The local scale is reset to one after parenting, so the instance keeps its
                    // prefab size under content.
                    go.transform.localScale = Vector3.one;

                }

            }
            

        }
    }
}
