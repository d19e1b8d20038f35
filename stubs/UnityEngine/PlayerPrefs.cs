// Stand-in for Unity's PlayerPrefs: kept in playerprefs.json in the working folder, written on
// each change, read again after the host's reset.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal const string FileName = "playerprefs.json";

        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FileName)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FileName))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object value) ? System.Convert.ToInt32(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllText(FileName, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        internal static void Forget()
        {
            values = null;
        }
    }
}
