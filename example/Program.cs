// The start: wakes Scene1 and plays it as a user would; lines that begin with "> " are what the screen shows.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Optional arguments: language index (default 1), exercise index (default 0) and a shape data
// string; int.Parse throws on anything but an integer.
int language = args.Length > 0 ? int.Parse(args[0]) : 1;
int exercise = args.Length > 1 ? int.Parse(args[1]) : 0;
// The default is the string the tests feed to makeData, where they expect 3 vertices, 1 triangle
// and 3 lines.
string data = args.Length > 2 ? args[2] : "o=2d;0,0;4,0;4,3";

Scene1 scene = new Scene1();
Show($"Loading bar {scene.bar.fillAmount}, shown {scene.loading.activeSelf}");
// Moves the clock one second and resumes each coroutine due by then; the tests expect a full bar
// and a hidden loading screen after it.
Time.Advance(1f);
Show($"Loading bar {scene.bar.fillAmount}, shown {scene.loading.activeSelf}");
Show("Languages: " + string.Join(", ", scene.dropdown.options.Select(o => o.text)));

scene.language.changeLanguage(language);
Show($"Labels: {Scene1.Text(scene.languageLabel)}, {Scene1.Text(scene.exercisesLabel)}");

scene.exercisesButton.onClick.Invoke();
// Child 0 of the object holding makeExerciseOption is its List, and the List's child 0 is Content,
// as Scene1 lays them out.
Transform list = GameObject.FindObjectOfType<makeExerciseOption>().transform.GetChild(0);
Transform content = list.GetChild(0);
for (int i = 0; i < content.childCount; i++)
{
    Show($"Exercise {i}: {Scene1.Text(content.GetChild(i).GetComponent<exercises>().text)}");
}

// An exercise index outside the list makes GetChild throw ArgumentOutOfRangeException.
content.GetChild(exercise).GetComponent<Button>().onClick.Invoke();
shapeMaker ms = scene.create.ms;
Show($"List shown: {list.gameObject.activeSelf}; shape {ms.shape.id}: {Scene1.Counts(ms)}");
scene.sizes.setActiveContent(ms.shape);
foreach (sizeButton b in scene.sizes.buttons)
{
    Show($"Size {b.name}: {b.input.text}{(b.obj.activeSelf ? ", can change" : "")}");
}

ms.makeData(null, null, data);
Show($"Data shape: {Scene1.Counts(ms)}" + (scene.consoleText.activeSelf ? "; console: " + Scene1.Text(scene.consoleText) : ""));

Input.axes["Mouse X"] = 2f;
Input.axes["Mouse Y"] = 1f;
// Calls OnMouseDrag on every component of the Shape object that has one; Input.GetAxis returns the
// axes set above.
scene.shape.SendMessage("OnMouseDrag");
Vector3 e = scene.shape.transform.eulerAngles;
Show($"Dragged: angles ({e.x}, {e.y}, {e.z})");

scene.resetButton.onClick.Invoke();
Show($"Reset: createShape enabled {scene.create.enabled}, cover shown {scene.cover.activeSelf}");
Time.Advance(1f);
Show($"After 1 s: createShape enabled {scene.create.enabled}, cover shown {scene.cover.activeSelf}");

static void Show(string line) => System.Console.WriteLine("> " + line);
