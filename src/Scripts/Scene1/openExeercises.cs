/*
 * Opens an exercise window when this object's Button is clicked. On first use the window is
 * created from the prefab under the UI transform and stretched to fill it by zeroing its offsets.
 * Later clicks reuse it, and each click activates the window's first child.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class openExeercises : MonoBehaviour
{
    private GameObject exerciseWindow;
    [SerializeField]
    private GameObject prefab;
    [SerializeField]
    private GameObject UI;

    void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(openExerciseWindow);
    }

    private void openExerciseWindow()
    {
        if (exerciseWindow == null)
        {
            exerciseWindow = Instantiate(prefab);

            exerciseWindow.transform.parent = UI.transform;
            exerciseWindow.transform.position = Vector3.zero;
            exerciseWindow.transform.localScale = Vector3.one;
            exerciseWindow.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            exerciseWindow.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            // Child 0 is turned on and off once at creation, so its enable and disable handlers
            // run before the first real show.
            exerciseWindow.transform.GetChild(0).gameObject.SetActive(true);
            exerciseWindow.transform.GetChild(0).gameObject.SetActive(false);
        }

        exerciseWindow.transform.GetChild(0).gameObject.SetActive(true);
    }

}
