// Stand-in for the PreviewLabs PlayerPrefs script, written for this project from its callers (the original is not available).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace PreviewLabs
{
	/// <summary>
	/// Keys and values kept in memory and written to one text file by Flush. The file is read once,
	/// on the first call. Each line is "key:type:value", type being int, float, long or bool; the
	/// type and value never hold ':', so the line is split at its last two ':'.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> table;

		private static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		public static bool HasKey(string key) { return Table.ContainsKey(key); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get<int>(key); }

		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key) { return Get<float>(key); }

		public static void SetLong(string key, long value) { Set(key, value); }
		public static long GetLong(string key) { return Get<long>(key); }

		public static void SetBool(string key, bool value) { Set(key, value); }
		public static bool GetBool(string key) { return Get<bool>(key); }

		/// <summary>
		/// Writes the whole table, replacing the file.
		/// </summary>
		public static void Flush()
		{
			var lines = new System.Text.StringBuilder();
			foreach (KeyValuePair<string, object> entry in Table)
			{
				lines.Append(entry.Key).Append(':').Append(Format(entry.Value)).Append('\n');
			}
			string path = FilePath;
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(path, lines.ToString());
		}

		private static void Set(string key, object value)
		{
			Table[key] = value;
		}

		/// <summary>
		/// A missing key, or one stored as another kind, gives default(T).
		/// </summary>
		private static T Get<T>(string key)
		{
			object value;
			if (Table.TryGetValue(key, out value) && value is T)
				return (T)value;
			return default(T);
		}

		private static string Format(object value)
		{
			if (value is int)
				return "int:" + ((int)value).ToString(CultureInfo.InvariantCulture);
			if (value is float)
				return "float:" + ((float)value).ToString("R", CultureInfo.InvariantCulture);
			if (value is long)
				return "long:" + ((long)value).ToString(CultureInfo.InvariantCulture);
			return "bool:" + ((bool)value ? "true" : "false");
		}

		private static Dictionary<string, object> Table
		{
			get
			{
				if (table == null)
					table = Load();
				return table;
			}
		}

		/// <summary>
		/// Lines that do not parse are skipped.
		/// </summary>
		private static Dictionary<string, object> Load()
		{
			var result = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path))
				return result;
			foreach (string raw in File.ReadAllText(path).Split('\n'))
			{
				string line = raw.TrimEnd('\r');
				int valueColon = line.LastIndexOf(':');
				if (valueColon <= 0)
					continue;
				int typeColon = line.LastIndexOf(':', valueColon - 1);
				if (typeColon < 0)
					continue;
				string key = line.Substring(0, typeColon);
				string type = line.Substring(typeColon + 1, valueColon - typeColon - 1);
				string text = line.Substring(valueColon + 1);
				object value = Parse(type, text);
				if (value != null)
					result[key] = value;
			}
			return result;
		}

		private static object Parse(string type, string text)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			switch (type)
			{
				case "int":
					int i;
					return int.TryParse(text, NumberStyles.Integer, inv, out i) ? (object)i : null;
				case "float":
					float f;
					return float.TryParse(text, NumberStyles.Float, inv, out f) ? (object)f : null;
				case "long":
					long l;
					return long.TryParse(text, NumberStyles.Integer, inv, out l) ? (object)l : null;
				case "bool":
					bool b;
					return bool.TryParse(text, out b) ? (object)b : null;
				default:
					return null;
			}
		}
	}
}
