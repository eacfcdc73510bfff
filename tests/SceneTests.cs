/*
 * xUnit tests that build a new Scene1 for each test, drive it through its buttons, clock and mouse
 * axes, and destroy it in Dispose. The engine's object list, the Instance fields, the coroutine
 * clock and PlayerPrefs are static and outlive each test, so tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests : System.IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test starts with a freshly activated scene.
    /// </summary>
    Scene1 scene = new Scene1();

    public void Dispose() => scene.Unload();

    Transform OpenList()
    {
        scene.exercisesButton.onClick.Invoke();
        // Clicks Exercises, then returns the List, child 0 of the window holding
        // makeExerciseOption.
        return GameObject.FindObjectOfType<makeExerciseOption>().transform.GetChild(0);
    }

    static string Current(string key) => readJson.Instance.currentLanguage[key];

    [Fact]
    public void StartLoadsTheFilesAndHidesTheLoadingScreenAfterASecond()
    {
        Assert.DoesNotContain(null, new object[] { readJson.Instance.userData, readJson.Instance.currentLanguage, readJson.Instance.shapesList });
        // Right after construction the bar is expected at 0.9, with the loading screen shown.
        Assert.Equal((0.9f, true), (scene.bar.fillAmount, scene.loading.activeSelf));

        Time.Advance(1f);
        Assert.Equal((1f, false), (scene.bar.fillAmount, scene.loading.activeSelf));
    }

    [Fact]
    public void LanguageListFillsTheDropdownAndLabels()
    {
        Time.Advance(1f);

        Assert.Equal(new[] { "Slovenščina", "English" }, scene.dropdown.options.Select(o => o.text));
        Assert.Equal(Current("language"), Scene1.Text(scene.languageLabel));
    }

    [Fact]
    public void ChangingLanguageRelabelsSavesAndIsLoadedAtTheNextStart()
    {
        Time.Advance(1f);
        // Index 0 is expected to give the Slovenian labels and index 1 the English ones, saved as
        // "gb".
        scene.language.changeLanguage(0);
        Assert.Equal(("Jezik", "Vaje"), (Scene1.Text(scene.languageLabel), Scene1.Text(scene.exercisesLabel)));

        scene.language.changeLanguage(1);
        Assert.Equal(("Language", "Exercises"), (Scene1.Text(scene.languageLabel), Scene1.Text(scene.exercisesLabel)));
        Assert.Equal("gb", Save.save.loadPlayerPrefsString("language"));

        // PlayerPrefs is static, so the saved "gb" survives Unload and the new scene starts in
        // English.
        scene.Unload();
        scene = new Scene1();
        Assert.Equal("Exercises", Scene1.Text(scene.exercisesLabel));
    }

    [Fact]
    public void ListHasAButtonWithPreviewAndNameForEachPremadeShape()
    {
        Transform content = OpenList().GetChild(0);
        // Opening the list a second time must not add another window under ui.
        int windows = scene.ui.transform.childCount;
        OpenList();

        exercises[] buttons = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<exercises>()).ToArray();
        Assert.Equal(windows, scene.ui.transform.childCount);
        Assert.Equal(new[] { "triangle", "square", "rectangle", "cube", "cuboid", "prism" }, buttons.Select(b => b.shapeMaker.shape.id));
        Assert.All(buttons, b => Assert.Equal(Current(b.shapeMaker.shape.id), Scene1.Text(b.text)));
        // Matches n vertices for one ring and 2n for two: the triangle has 3, the cuboid 8 and the
        // prism 6.
        Assert.Equal(new[] { 3, 4, 4, 8, 8, 6 }, buttons.Select(b => Scene1.Counts(b.shapeMaker).vertices));
        // Each copy gets its own mesh, since Instantiate clones any Mesh that a copied component
        // holds.
        Assert.Equal(6, buttons.Select(b => b.shapeMaker.GetComponent<MeshFilter>().mesh).Distinct().Count());
    }

    [Fact]
    public void ChoosingAnExerciseHidesTheListAndBuildsItsShape()
    {
        Transform list = OpenList();
        list.GetChild(0).GetChild(3).GetComponent<Button>().onClick.Invoke();

        Assert.False(list.gameObject.activeSelf);
        Assert.Equal("cube", scene.create.ms.shape.id);
        // 8 vertices; 2 triangles per cap plus 8 on the sides make 12; 4 edges on each ring plus 4
        // upright make 12 lines.
        Assert.Equal((8, 12, 12), Scene1.Counts(scene.create.ms));
    }

    [Fact]
    public void DataStringBuildsItsOutlineOrShowsError24()
    {
        shapeMaker ms = scene.create.ms;
        ms.makeData(null, null, "o=2d;0,0;4,0;4,3");
        Assert.Equal((3, 1, 3), Scene1.Counts(ms));
        // The point (4, 3) becomes x and z, with y at 0 because the shape is flat.
        Assert.Equal(new Vector3(4, 0, 3), ms.shape.vertices[2]);

        // Four points at height 2 give the same counts as a cube.
        ms.makeData(null, null, "o=3d;z=2;0,0;2,0;2,1;0,1");
        Assert.Equal((8, 12, 12), Scene1.Counts(ms));

        // A point with three numbers is expected to show ERROR 24, which is hidden again after
        // five seconds.
        ms.makeData(null, null, "0,0;1,0,5");
        Assert.Equal("ERROR 24", Scene1.Text(scene.consoleText));
        Assert.True(scene.consoleText.activeSelf);
        Time.Advance(5f);
        Assert.False(scene.consoleText.activeSelf);
    }

    [Fact]
    public void SizePanelShowsEachSizeAndOnlyTheChangeableInputs()
    {
        scene.sizes.setActiveContent(new Shape { x = 2, changeX = true, changeY = false });

        // Unset sizes show the defaults 1, 1 and 3; only x's input is shown, as the only size
        // whose change flag is true.
        Assert.Equal(new[] { "x: 2 cm True", "y: 1 cm False", "z: 1 cm False", "sides: 3 False" }, scene.sizes.buttons.Select(b => $"{b.name}: {b.input.text} {b.obj.activeSelf}"));
    }

    [Fact]
    public void ResetTurnsTheViewOffBehindTheCoverForASecond()
    {
        scene.resetButton.onClick.Invoke();
        // Reset should turn createShape off and show the cover, with both undone a second later.
        Assert.Equal((false, true), (scene.create.enabled, scene.cover.activeSelf));

        Time.Advance(1f);
        Assert.Equal((true, false), (scene.create.enabled, scene.cover.activeSelf));
    }

    [Fact]
    public void MouseDragTurnsTheShape()
    {
        Input.axes["Mouse X"] = 2f;
        Input.axes["Mouse Y"] = 1f;
        scene.shape.SendMessage("OnMouseDrag");

        Assert.Equal(20f, scene.shape.transform.eulerAngles.x, 3);
        Assert.Equal(-40f, scene.shape.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void SettingsKeepAStringAnIntAndAFloat()
    {
        Save.save.savePlayerPrefsString("name", "a");
        Save.save.savePlayerPrefsInt("count", 3);
        Save.save.savePlayerPrefsFloat("scale", 1.5f);

        Assert.Equal(("a", 3, 1.5f), (Save.save.loadPlayerPrefsString("name"), Save.save.loadPlayerPrefsInt("count"), Save.save.loadPlayerPrefsFloat("scale")));
    }
}
