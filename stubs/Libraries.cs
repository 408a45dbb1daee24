// Stand-ins for the packages the module uses beside the engine, each only the members that are called:
// Unity UI (Image, LayoutGroup), TextMeshPro (TextMeshProUGUI), Unity Localization (LocalizedString, read
// from plain string tables: one "StringTables/<table>.txt" file of "entry=text" lines beside the program),
// Wwise (Event, Switch: posting prints what was posted on which object with which switch),
// Odin Inspector (SerializedScriptableObject) and Zenject's ModestTree (IndexOf on a list).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount { get; set; } = 1f;
    }

    public class LayoutGroup : Component
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.Localization
{
    [Serializable]
    public class LocalizedString
    {
        private static readonly Dictionary<string, Dictionary<string, string>> _tables = new Dictionary<string, Dictionary<string, string>>();

        public string TableReference { get; set; } = "";
        public string TableEntryReference { get; set; } = "";
        public bool IsEmpty => TableEntryReference == "";

        public LocalizedString()
        {
        }

        public LocalizedString(string p_table, string p_entry)
        {
            TableReference = p_table;
            TableEntryReference = p_entry;
        }

        public string GetLocalizedString()
        {
            if (!_tables.TryGetValue(TableReference, out Dictionary<string, string> table))
            {
                string path = Path.Combine(AppContext.BaseDirectory, "StringTables", TableReference + ".txt");
                table = File.Exists(path)
                    ? File.ReadAllLines(path).Where(line => line.Contains('=')).ToDictionary(line => line.Split('=')[0].Trim(), line => line.Substring(line.IndexOf('=') + 1).Trim())
                    : new Dictionary<string, string>();
                _tables[TableReference] = table;
            }
            return table.TryGetValue(TableEntryReference, out string text) ? text : $"No translation found for '{TableEntryReference}' in {TableReference}";
        }
    }
}

namespace AK.Wwise
{
    [Serializable]
    public class Event
    {
        public string Name = "";

        public uint Post(GameObject p_gameObject)
        {
            Switch.Values.TryGetValue(p_gameObject, out string value);
            Debug.Log($"Wwise: {Name} on {p_gameObject.name}" + (value == null ? "" : $" [{value}]"));
            return 1u;
        }
    }

    [Serializable]
    public class Switch
    {
        internal static readonly Dictionary<GameObject, string> Values = new Dictionary<GameObject, string>();

        public string Name = "";

        public void SetValue(GameObject p_gameObject) => Values[p_gameObject] = Name;
    }
}

namespace Sirenix.OdinInspector
{
    public class SerializedScriptableObject : ScriptableObject
    {
    }
}

namespace ModestTree
{
    public static class LinqExtensions
    {
        public static int IndexOf<T>(this IList<T> p_list, T p_item) => p_list.IndexOf(p_item);
    }
}
