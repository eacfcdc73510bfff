/*
 * On each enable, shows the current language's text for id, unless id is null.
 */
using UnityEngine;
using TMPro;

public class getLanguage : MonoBehaviour
{
    public string id;

    private void OnEnable()
    {
        if (id != null)
        {
            GetComponent<TMP_Text>().text = readJson.Instance.currentLanguage[id];
        }
    }
}
