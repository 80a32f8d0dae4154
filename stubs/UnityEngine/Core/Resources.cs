// Unity engine stand-in: Resources reads the folder EngineHost.ResourcesPath. A JSON file with a "type"
// becomes a ScriptableObject, a prefab ("type": "GameObject"), an AudioClip or a Texture2D; any other
// file is a TextAsset. Members named in the JSON are filled through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		/// <summary>Component members of a prefab given as a path inside the prefab ("" is its root), set once it is built.</summary>
		static readonly List<Action<GameObject>> prefabLinks = new List<Action<GameObject>>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			Object cached;
			if (cache.TryGetValue(key, out cached) && cached) return cached;
			string file = FindFile(path);
			if (file == null) return null;
			Object asset = Read(file, systemTypeInstance);
			if (asset == null || !systemTypeInstance.IsInstanceOfType(asset)) return null;
			asset.name = Path.GetFileName(path);
			cache[key] = asset;
			return asset;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> all = EngineHost.FindAll(type, true);
			all.AddRange(cache.Values.Where(o => o && type.IsInstanceOfType(o) && !all.Contains(o)));
			return EngineHost.ToArray(type, all);
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (string key in cache.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToArray()) cache.Remove(key);
		}

		/// <summary>
		/// Nothing is unloaded here, unlike Unity, which frees assets no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { finished = true }; }

		internal static void ClearCache() { cache.Clear(); }

		static string FindFile(string path)
		{
			string full = Path.Combine(EngineHost.ResourcesPath, path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem).OrderBy(f => f.EndsWith(".json") ? 0 : 1).FirstOrDefault();
		}

		static Object Read(string file, Type wanted)
		{
			byte[] bytes = File.ReadAllBytes(file);
			// Any non-JSON file becomes a TextAsset, so asking for a Texture2D or AudioClip from
			// an image or sound file yields null in Load. Unity imports such files as textures and
			// clips.
			if (wanted == typeof(TextAsset) || !file.EndsWith(".json")) return new TextAsset(bytes);
			JObject json = JObject.Parse(Encoding.UTF8.GetString(bytes));
			string typeName = (string)json["type"];
			if (typeName == null) return new TextAsset(bytes);
			if (typeName == "GameObject")
			{
				bool was = EngineHost.creatingAsset;
				EngineHost.creatingAsset = true;
				try
				{
					GameObject root = BuildPrefab(json);
					foreach (Action<GameObject> link in prefabLinks) link(root);
					return root;
				}
				finally { EngineHost.creatingAsset = was; prefabLinks.Clear(); }
			}
			Type type = EngineHost.FindType(typeName);
			if (type == null) return null;
			Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
			Fill(asset, json);
			return asset;
		}

		static GameObject BuildPrefab(JObject json)
		{
			GameObject go = new GameObject((string)json["name"] ?? "");
			if (json["active"] != null) go.activeSelfState = (bool)json["active"];
			if (json["tag"] != null) go.tag = (string)json["tag"];
			if (json["layer"] != null) go.layer = (int)json["layer"];
			if (json["position"] != null) go.transform.localPosition = ToVector((JArray)json["position"]);
			if (json["scale"] != null) go.transform.localScale = ToVector((JArray)json["scale"]);
			foreach (JObject c in (json["components"] as JArray ?? new JArray()))
			{
				Type type = EngineHost.FindType((string)c["type"]);
				Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
				Fill(component, c);
			}
			foreach (JObject child in (json["children"] as JArray ?? new JArray()))
				BuildPrefab(child).transform.SetParent(go.transform, false);
			return go;
		}

		static Vector3 ToVector(JArray a) { return new Vector3((float)a[0], (float)a[1], a.Count > 2 ? (float)a[2] : 0f); }

		/// <summary>Sets the fields and properties of an object from the members of a JSON object (except "type").</summary>
		static void Fill(object target, JObject json)
		{
			foreach (JProperty p in json.Properties())
			{
				if (p.Name == "type") continue;
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					FieldInfo f = t.GetField(p.Name, flags);
					if (f != null && target is Component && typeof(Component).IsAssignableFrom(f.FieldType) && p.Value.Type == JTokenType.String)
					{
						string path = (string)p.Value;
						prefabLinks.Add(root => { Transform t2 = path == "" ? root.transform : root.transform.Find(path); f.SetValue(target, t2 != null ? t2.GetComponent(f.FieldType) : null); });
						break;
					}
					if (f != null) { f.SetValue(target, Convert(p.Value, f.FieldType)); break; }
					PropertyInfo pi = t.GetProperty(p.Name, flags);
					if (pi != null && pi.CanWrite) { pi.SetValue(target, Convert(p.Value, pi.PropertyType), null); break; }
				}
			}
		}

		static object Convert(JToken value, Type type)
		{
			if (typeof(Object).IsAssignableFrom(type) && value.Type == JTokenType.String) return Load((string)value, type);
			if ((type == typeof(Vector3) || type == typeof(Vector2)) && value is JArray)
			{
				Vector3 v = ToVector((JArray)value);
				return type == typeof(Vector2) ? (object)(Vector2)v : v;
			}
			return value.ToObject(type);
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public TextAsset() : this(new byte[0]) { }
		public byte[] bytes { get { return (byte[])data.Clone(); } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			// Only OnEnable is invoked here, unlike Unity, which calls Awake before OnEnable on a
			// new ScriptableObject.
			MethodInfo onEnable = type.GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (onEnable != null) onEnable.Invoke(so, null);
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
