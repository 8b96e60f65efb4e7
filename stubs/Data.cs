// Stand-in for UnityEngine's PlayerPrefs (written through to a JSON file at once), JsonUtility (public and
// [SerializeField] fields of [Serializable] types) and Resources (the host's registered prefabs and
// materials, and ScriptableObject data read from JSON files in the build's Resources folder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file;
		static JsonObject values;

		/// <summary>The file the prefs live in: PLAYERPREFS from the environment, else PlayerPrefs.json in the user's data folder.</summary>
		public static string path
		{
			get
			{
				return file ?? Environment.GetEnvironmentVariable("PLAYERPREFS")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.json");
			}
			set
			{
				file = value;
				values = null;
			}
		}

		static JsonObject Values
		{
			get
			{
				if (values == null) values = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
				return values;
			}
		}

		static void Set(string key, JsonNode value)
		{
			Values[key] = value;
			Save();
		}

		static T Get<T>(string key, string kind, T defaultValue)
		{
			if (Values[key] is JsonObject o && o[kind] is JsonValue v && v.TryGetValue(out T t)) return t;
			return defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, new JsonObject { ["int"] = value }); }
		public static void SetFloat(string key, float value) { Set(key, new JsonObject { ["float"] = value }); }
		public static void SetString(string key, string value) { Set(key, new JsonObject { ["string"] = value }); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, "int", defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, "float", defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "string", defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, Values.ToJsonString());
		}
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) { return Write(obj, obj.GetType()).ToJsonString(); }

		public static T FromJson<T>(string json) { return (T)Read(JsonNode.Parse(json), typeof(T)); }

		internal static void Overwrite(JsonObject json, object target)
		{
			foreach (FieldInfo f in AllFields(target.GetType()))
			{
				if (json.ContainsKey(f.Name)) f.SetValue(target, Read(json[f.Name], f.FieldType));
			}
		}

		static JsonNode Write(object value, Type type)
		{
			// A null array, list or serializable-class field comes out as JSON null here; Unity's
			// JsonUtility writes an empty array or a default instance instead.
			if (value == null) return type == typeof(string) ? JsonValue.Create(string.Empty) : null;
			if (value is string str) return JsonValue.Create(str);
			if (value is bool flag) return JsonValue.Create(flag);
			if (value is int || value is long) return JsonValue.Create(Convert.ToInt64(value));
			if (value is float || value is double) return JsonValue.Create(Convert.ToDouble(value));
			if (type.IsEnum) return JsonValue.Create(Convert.ToInt32(value));
			// An object reference is written as the object's name and read back in Read as a
			// resource path; Unity's JsonUtility writes such references as an instance ID.
			if (value is Object o) return JsonValue.Create(o.name);
			if (value is IList list)
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				JsonArray array = new JsonArray();
				foreach (object item in list) array.Add(Write(item, element));
				return array;
			}
			JsonObject json = new JsonObject();
			foreach (FieldInfo f in AllFields(type)) json[f.Name] = Write(f.GetValue(value), f.FieldType);
			return json;
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			// GetFields returns no private fields declared in base classes, so an inherited
			// private [SerializeField] field is neither written nor read here, although Unity
			// serializes it.
			return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized);
		}

		static object Read(JsonNode node, Type type)
		{
			if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return node.GetValue<string>();
			if (type.IsEnum) return node.GetValueKind() == JsonValueKind.String ? Enum.Parse(type, node.GetValue<string>()) : Enum.ToObject(type, node.GetValue<int>());
			if (type == typeof(bool)) return node.GetValue<bool>();
			if (type.IsPrimitive) return Convert.ChangeType(double.Parse(node.ToJsonString(), CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(type)) return Resources.LoadReference(node.GetValue<string>(), type);
			if (type.IsArray)
			{
				JsonArray items = node.AsArray();
				Array array = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) array.SetValue(Read(items[i], type.GetElementType()), i);
				return array;
			}
			object obj = RuntimeHelpers.GetUninitializedObject(type);
			JsonObject json = node.AsObject();
			foreach (FieldInfo f in AllFields(type))
			{
				if (json.ContainsKey(f.Name)) f.SetValue(obj, Read(json[f.Name], f.FieldType));
			}
			return obj;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		static Object Load(string path, Type type)
		{
			if (Runtime.resources.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
			if (cache.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			so.name = Path.GetFileName(path);
			cache[path] = so;
			JsonUtility.Overwrite(JsonNode.Parse(File.ReadAllText(file)).AsObject(), so);
			return so;
		}

		/// <summary>An object reference inside a data file: a resource path; missing art is a blank placeholder.</summary>
		internal static Object LoadReference(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			Object found = Load(path, type);
			if (found != null || type != typeof(GameObject)) return found;
			GameObject blank = Runtime.BuildPrefab(() => new GameObject(Path.GetFileName(path)));
			cache[path] = blank;
			return blank;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			// Only the registered resources are searched, so ScriptableObject data files that Load
			// would return are left out; Unity's LoadAll returns every asset of type T in the
			// folder.
			return Runtime.resources.Where(r => r.Key.StartsWith(path + "/")).OrderBy(r => r.Key).Select(r => r.Value).OfType<T>().ToArray();
		}
	}
}
