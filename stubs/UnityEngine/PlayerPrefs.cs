// Stand-in for the game engine's PlayerPrefs (UnityEngine), written from this project's callers.
// Kept in the file at Engine.PlayerPrefsPath: read on first use (and again when the path changes),
// written on each Set. One entry a line: kind (i or s), TAB, key, TAB, value; backslash, tab and
// line breaks escaped.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedPath;

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			Values().TryGetValue(key, out v);
			return v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Write();
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			Values().TryGetValue(key, out v);
			return v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Write();
		}

		static Dictionary<string, object> Values()
		{
			if (loadedPath == Engine.PlayerPrefsPath) return values;
			loadedPath = Engine.PlayerPrefsPath;
			values.Clear();
			if (!File.Exists(loadedPath)) return values;
			foreach (string line in File.ReadAllLines(loadedPath, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else values[key] = value;
			}
			return values;
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string value = kv.Value is int ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
				sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			// Rewrites the whole file on every SetInt or SetString, unlike the engine, which keeps
			// changes in memory and writes them to disk only on PlayerPrefs.Save or when the
			// application quits.
			File.WriteAllText(loadedPath, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
