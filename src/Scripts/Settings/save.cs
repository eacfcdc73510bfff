using UnityEngine;

namespace Save
{
    public class save : MonoBehaviour
    {
        public static void savePlayerPrefabsString(string what, string value)
        {
            PlayerPrefs.SetString(what, value);
        }
        public static string loadPlayerPrefabsString(string what)
        {
            return PlayerPrefs.GetString(what);
        }

        public static void savePlayerPrefabsInt(string what, int value)
        {
            PlayerPrefs.SetInt(what, value);
        }
        public static int loadPlayerPrefabsInt(string what)
        {
            return PlayerPrefs.GetInt(what);
        }

        public static void savePlayerPrefabsFloat(string what, float value)
        {
            PlayerPrefs.SetFloat(what, value);
        }
        public static float loadPlayerPrefabsFloat(string what)
        {
            return PlayerPrefs.GetFloat(what);
        }
    }
}
