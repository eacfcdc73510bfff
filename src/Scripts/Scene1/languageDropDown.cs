/*
 * Fills a TextMeshPro dropdown with language names from readJson.userData after a one-second
 * delay, then writes the current language's strings into the listed text objects. Picking an entry
 * switches readJson to that entry's iso3166 code, stores the code in PlayerPrefs under "language",
 * and writes the strings again. After each write, the text objects, their parents and the refresh
 * objects are switched off and on and then set back to their earlier active state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class languageDropDown : MonoBehaviour
{
    [SerializeField] private TMP_Dropdown dropdown;
    public List<ChangeLang> text;
    public GameObject[] refresh;

    /// <summary>
    /// iso3166 and names are parallel lists filled in the same loop, so dropdown option i maps to
    /// iso3166[i] in changeLanguage.
    /// </summary>
    private List<string> iso3166 = new List<string>();
    private List<string> names = new List<string>();

    private readJson json;

    void Start()
    {
        StartCoroutine(makeDropDown());
    }

    public IEnumerator makeDropDown()
    {
        yield return new WaitForSeconds(1f);
        dropdown.ClearOptions();
        if (json == null)
        {
            json = FindObjectOfType<readJson>();
        }

        SimpleJSON.JSONNode data = json.userData["languages"];
        // When the languages node compares equal to "", no names are added and AddOptions gets no
        // new entries.
        if (data != "")
        {
            for(int i = 0; i < data.Count; i++)
            {
                SimpleJSON.JSONNode c = data[i];
                names.Add(c["name"]);
                iso3166.Add(c["iso3166"]);
                
            }
        }

        dropdown.AddOptions(names);
        changeLang();
    }

    /// <summary>
    /// i is the dropdown's selected index and is used directly on iso3166, so it must lie within
    /// the options built by makeDropDown.
    /// </summary>
    public void changeLanguage(int i)
    {
        if (json == null)
        {
            json = FindObjectOfType<readJson>();
        }
        json.changeLanguage(iso3166[i]);
        Save.save.savePlayerPrefsString("language", iso3166[i]);
        changeLang();
    }

    private void changeLang()
    {
        // Every entry's obj needs a TMP_Text and a parent transform, or the loop throws.
        bool active, active2;
        string s = "";
        if (json == null)
        {
            json = FindObjectOfType<readJson>();
        }
        SimpleJSON.JSONNode data = json.currentLanguage;
        foreach (ChangeLang change in text)
        {
            active = change.obj.activeSelf;
            active2 = change.obj.transform.parent.gameObject.activeSelf;

            // The object is forced active before its text is set, then switched off and restored,
            // so its OnDisable and OnEnable handlers run again with the new text.
            change.obj.SetActive(true);


            Debug.Log(change.name);

            Debug.Log(change.obj.transform.parent.gameObject.name);

            change.obj.GetComponent<TMP_Text>().text = data[change.name];
            change.obj.SetActive(false);
            change.obj.SetActive(active);

            change.obj.transform.parent.gameObject.SetActive(false);

            Debug.Log(change.obj.transform.parent.gameObject.activeSelf);

            // The parent goes off, then on, then back to its saved state active2.
            change.obj.transform.parent.gameObject.SetActive(true);
            change.obj.transform.parent.gameObject.SetActive(active2);

            s += "Changed: " + change.name + "\n";
        }
        
        // Each refresh object is cycled off and on and then set back to its saved active state, so
        // its enable handlers run again.
        foreach(GameObject o in refresh)
        {
            active2 = o.activeSelf;
            o.SetActive(false);
            o.SetActive(true);
            o.SetActive(active2);
        }

        //Zapisi kaj je take
        Debug.Log(s);
    }

}
