/*
 * Static wrappers around Unity PlayerPrefs that store and load strings, ints and floats by key.
 * The loaders return PlayerPrefs' default values for missing keys.
 */
using UnityEngine;

namespace Save
{
    public class save : MonoBehaviour
    {
        /// <summary>
        /// languageDropDown stores the chosen iso3166 code here under "language", and
        /// readJson.Awake reads it at startup.
        /// </summary>
        public static void savePlayerPrefsString(string what, string value)
        {
            PlayerPrefs.SetString(what, value);
        }
        public static string loadPlayerPrefsString(string what)
        {
            return PlayerPrefs.GetString(what);
        }

        public static void savePlayerPrefsInt(string what, int value)
        {
            PlayerPrefs.SetInt(what, value);
        }
        public static int loadPlayerPrefsInt(string what)
        {
            return PlayerPrefs.GetInt(what);
        }

        public static void savePlayerPrefsFloat(string what, float value)
        {
            PlayerPrefs.SetFloat(what, value);
        }
        public static float loadPlayerPrefsFloat(string what)
        {
            return PlayerPrefs.GetFloat(what);
        }
    }
}
