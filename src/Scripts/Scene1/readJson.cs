/*
 * Loads three JSON text assets from Resources in Awake: the shapes user data, the strings for the
 * language code saved under "language" (default "si"), and shapesData. The first instance becomes
 * the static Instance, and later ones destroy their GameObject. It shows a loading screen and
 * steps its bar through 0.9, 0.95 and 1 over one second before hiding it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class readJson : MonoBehaviour
{
    public static readJson Instance;
    public SimpleJSON.JSONNode userData;
    public SimpleJSON.JSONNode shapesList;

    private string lang = "si";
    public SimpleJSON.JSONNode currentLanguage;

    [SerializeField]
    private GameObject loadingScreen;
    [SerializeField]
    private Image progressBar;

    private void Awake()
    {
        if (Instance == null)
        {
            // userData holds the "languages" array that languageDropDown lists.
            userData = SimpleJSON.JSON.Parse(Read("Languages/shapes"));

            lang = PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : "si";
            // The language code picks the file; for example, "si" reads Languages/shapesData_si.
            currentLanguage = SimpleJSON.JSON.Parse(Read("Languages/shapesData_" + lang));
            
            
            shapesList = SimpleJSON.JSON.Parse(Read("shapesData"));
            Instance = this;

            loadingScreen.SetActive(true);
            progressBar.fillAmount = 0.9f;
            StartCoroutine(hideLoadingScreen());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    IEnumerator hideLoadingScreen()
    {
        yield return new WaitForSeconds(0.3f);
        progressBar.fillAmount = 0.95f;
        yield return new WaitForSeconds(0.5f);
        progressBar.fillAmount = 1f;
        yield return new WaitForSeconds(0.2f);
        loadingScreen.SetActive(false);
    }

    /// <summary>
    /// Only currentLanguage is reparsed. Callers must reapply strings themselves, as
    /// languageDropDown.changeLang does.
    /// </summary>
    public void changeLanguage(string l)
    {
        lang = l;
        Debug.Log(lang);
        currentLanguage = SimpleJSON.JSON.Parse(Read("Languages/shapesData_" + lang));
    }

    /// <summary>
    /// Returns an empty string when Resources has no TextAsset at path. Otherwise it logs the text
    /// and returns it.
    /// </summary>
    public string Read(string path)
    {
        TextAsset t = Resources.Load<TextAsset>(path);
        if (t != null)
        {
            StreamReader r = new StreamReader(new MemoryStream(t.bytes));
            string data = r.ReadToEnd();
            r.Close();

            Debug.Log(data);

            return data;
        }
        return "";
    }
}
