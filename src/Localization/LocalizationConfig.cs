/*
 * Keeps localization overrides as a string-to-string map, rebuilt from a decoded JSON Hashtable
 * and written back as JSON, with two paths to the same config file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using TelraTia.JsonUtilities;

namespace Localization
{
	public class LocalizationConfig
	{
		public struct Entry
		{
			public Dictionary<string, string> LocalizationOverwrites;

			public static readonly Entry Empty = new Entry
			{
				LocalizationOverwrites = new Dictionary<string, string>()
			};
			public List<KeyValuePair<string, object>> ToList()
			{
				var l = new List<KeyValuePair<string, object>>();
				l.Add(new KeyValuePair<string, object>("LocalizationOverwrites", LocalizationOverwrites));
				return l;
			}

			public static Entry FromHashtable(Hashtable table)
			{
				var e = new Entry { LocalizationOverwrites = new Dictionary<string, string>() };
				// If LocalizationOverwrites is missing or not an object, the entry gets an empty
				// map; a non-string value inside makes the cast throw.
				if (table.Contains("LocalizationOverwrites") && table["LocalizationOverwrites"] is Hashtable)
				{
					var locs = table["LocalizationOverwrites"] as Hashtable;
					foreach (var key in locs.Keys)
						e.LocalizationOverwrites.Add((string)key, (string)locs[key]);
				}
				return e;
			}

			public static void ToFile(string filePath, Entry choosenEntry)
			{
				// ToList wraps the map as one pair, so the file has a single top-level key,
				// LocalizationOverwrites, which FromHashtable reads back.
				var json = SolnoLin.jsonEncode(choosenEntry.ToList(), true, false);
				File.WriteAllText(filePath, json);
			}
		}

		protected static string SaveDir {
			get {
				string path = Application.dataPath;
				path = Path.Combine(path, "Resources");
				path = Path.Combine(path, "Configs");
				path = Path.Combine(path, "Localization_New.json");
				return path;
			}
		}

		protected static string LoadDir
		{
			get
			{
				// This path is relative to the project root; in the Unity Editor
				// Application.dataPath is the Assets folder, so it names the file SaveDir names.
				string path = "Assets";
				path = Path.Combine(path, "Resources");
				path = Path.Combine(path, "Configs");
				path = Path.Combine(path, "Localization_New.json");
				return path;
			}
		}
	}
}
