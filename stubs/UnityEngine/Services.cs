// Stand-in for Unity's input, application, saved settings and script attributes; not the real
// engine. The host sets the input.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Input
    {
        static bool down;

        public static int touchCount => down ? 1 : 0;

        public static bool GetMouseButton(int button) => button == 0 && down;

        // The host's part: a finger is put on the screen or lifted.
        public static void Touch(bool isDown) => down = isDown;
    }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        // From the machine's UI culture (LANG on Linux).
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        internal static void Reset() => ints.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }
}
