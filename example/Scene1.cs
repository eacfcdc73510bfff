// The host's part: lays out Scene1 in code as the Unity editor holds it, and wakes it as Unity wakes a loaded scene.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene's objects in code, sets the fields the editor would set, then activates the
/// roots, keeping handles to what the start and the tests drive.
/// </summary>
public class Scene1
{
    public readonly GameObject main, shape, ui, prefabs, loading, languageLabel, exercisesLabel, consoleText, cover;
    public readonly Image bar;
    public readonly TMP_Dropdown dropdown;
    public readonly languageDropDown language;
    public readonly Button exercisesButton, resetButton;
    public readonly visibleContent sizes;
    public readonly createShape create;

    public Scene1()
    {
        // Roots start inactive so that no Awake, OnEnable or Start runs while components and their
        // fields are still being set.
        main = Root("Main");
        shape = Root("Shape");
        ui = Root("UI", typeof(RectTransform));
        // Prefabs is never activated, so its templates never wake; only their copies made with
        // Instantiate do.
        prefabs = Root("Prefabs");

        loading = Add("Loading", ui);
        bar = Add("Bar", loading, typeof(Image)).GetComponent<Image>();
        // Set reaches readJson's serialized fields, private ones included, before main is woken.
        Set(main.AddComponent<readJson>(), "loadingScreen", loading, "progressBar", bar);
        create = main.AddComponent<createShape>();
        create.ms = ShapeParts(shape);
        shape.AddComponent<rotate>();

        GameObject drop = Add("Language", ui, typeof(TMP_Dropdown), typeof(languageDropDown));
        dropdown = drop.GetComponent<TMP_Dropdown>();
        language = drop.GetComponent<languageDropDown>();
        languageLabel = Add("Label", drop, typeof(TMP_Text));
        exercisesButton = Add("Exercises", ui, typeof(Button), typeof(openExeercises)).GetComponent<Button>();
        exercisesLabel = Add("Label", exercisesButton.gameObject, typeof(TMP_Text), typeof(getLanguage));
        // The id must be set before ui is activated, because getLanguage reads it in OnEnable.
        exercisesLabel.GetComponent<getLanguage>().id = "exercises";
        // The dropdown's labels: languageLabel by the key "language", and exercisesLabel in
        // refresh.
        language.text = new List<ChangeLang> { new ChangeLang { name = "language", obj = languageLabel } };
        language.refresh = new[] { exercisesLabel };
        Set(language, "dropdown", dropdown);

        GameObject con = Add("Console", ui, typeof(console));
        consoleText = Add("Text", con, typeof(TMP_Text));
        // Stays hidden until console shows a message.
        consoleText.SetActive(false);
        Set(con.GetComponent<console>(), "text", consoleText.GetComponent<TMP_Text>());

        GameObject panel = Add("Sizes", ui, typeof(visibleContent));
        GameObject inputs = Add("Inputs", panel);
        inputs.SetActive(false);
        sizes = panel.GetComponent<visibleContent>();
        sizes.buttons = new List<sizeButton>();
        // One sizeButton each for x, y, z and sides, in the order that the size test expects.
        foreach (string n in new[] { "x", "y", "z", "sides" })
        {
            GameObject b = Add(n, inputs, typeof(TMP_InputField));
            sizes.buttons.Add(new sizeButton(n, b, b.GetComponent<TMP_InputField>()));
        }
        Set(sizes, "sizePannel", inputs);

        cover = Add("Cover", ui);
        cover.SetActive(false);
        resetButton = Add("Reset", ui, typeof(Button), typeof(reset)).GetComponent<Button>();
        reset r = resetButton.GetComponent<reset>();
        r.c = create;
        r.hide = cover;
        // restart runs on a click only through this listener.
        resetButton.onClick.AddListener(r.restart);

        GameObject button = Add("Exercise", prefabs, typeof(Button), typeof(exercises));
        exercises ex = button.GetComponent<exercises>();
        ex.cam = Add("Camera", button, typeof(Camera)).GetComponent<Camera>();
        ex.img = Add("Image", button, typeof(RawImage)).GetComponent<RawImage>();
        ex.text = Add("Name", button, typeof(TMP_Text), typeof(getLanguage));
        ex.shapeMaker = ShapeParts(Add("Preview", button));

        // The window is made at the root and then moved under Prefabs; it has no components until
        // then, so nothing wakes while it is briefly active.
        GameObject window = new GameObject("Exercise window", typeof(RectTransform));
        window.transform.SetParent(prefabs.transform);
        GameObject list = Add("List", window);
        list.SetActive(false);
        // The list starts hidden; the exercise buttons are read from the children of Content.
        Set(window.AddComponent<makeExerciseOption>(), "prefab", button, "content", Add("Content", list));
        Set(exercisesButton.GetComponent<openExeercises>(), "prefab", window, "UI", ui);

        // main goes first: readJson must have woken before any getLanguage under ui reads
        // readJson.Instance in OnEnable.
        foreach (GameObject root in new[] { main, shape, ui })
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys the four roots and their children and drops them from GameObject.all, so
    /// FindObjectOfType no longer sees this scene.
    /// </summary>
    public void Unload()
    {
        foreach (GameObject root in new[] { main, shape, ui, prefabs })
        {
            GameObject.Destroy(root);
        }
    }

    public static string Text(GameObject o) => o.GetComponent<TMP_Text>().text;

    // What the shape shows: its mesh's vertices and triangles, and the lines of its "sides" child.
    public static (int vertices, int triangles, int lines) Counts(shapeMaker ms)
    {
        Mesh m = ms.GetComponent<MeshFilter>().mesh;
        // ShapeParts adds no child, so this throws until a child has been added under the shape;
        // the tests' cube expects 12 lines, read from 24 indices.
        return (m.vertices.Length, m.triangles.Length / 3, ms.transform.GetChild(0).GetComponent<MeshFilter>().mesh.GetIndices(0).Length / 2);
    }

    static GameObject Root(string name, params System.Type[] types)
    {
        GameObject root = new GameObject(name, types);
        root.SetActive(false);
        return root;
    }

    static GameObject Add(string name, GameObject parent, params System.Type[] types)
    {
        GameObject go = new GameObject(name);
        // The object is parented before its components are added: at the root it is active, and
        // AddComponent would wake it at once.
        go.transform.SetParent(parent.transform);
        foreach (System.Type t in types)
        {
            go.AddComponent(t);
        }
        return go;
    }

    static shapeMaker ShapeParts(GameObject go)
    {
        // Mesh parts go on first, so they are present when shapeMaker is added.
        foreach (System.Type t in new[] { typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider) })
        {
            go.AddComponent(t);
        }
        shapeMaker ms = go.AddComponent<shapeMaker>();
        Set(ms, "linesMat", new Material());
        return ms;
    }

    // Sets fields as the editor does, private [SerializeField] ones included: name, value, name, value...
    static void Set(object component, params object[] fields)
    {
        // An odd count throws IndexOutOfRangeException and an unknown name throws
        // NullReferenceException; private fields declared in a base class are not found.
        for (int i = 0; i < fields.Length; i += 2)
        {
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
    }
}
