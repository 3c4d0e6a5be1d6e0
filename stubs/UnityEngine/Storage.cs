// Stand-in for the Unity engine (not Unity's code): PlayerPrefs kept in a file, Resources read from
// the Resources folder beside the program, and WWW as a real HTTP request (honouring http_proxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(Host.PrefsPath)) return;
			foreach (string[] f in File.ReadAllLines(Host.PrefsPath).Select(l => l.Split('\t')).Where(f => f.Length == 3))
			{
				string v = Uri.UnescapeDataString(f[2]);
				values[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(v) : f[0] == "f" ? float.Parse(v) : (object)v;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(Host.PrefsPath, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value))));
		}

		/// <summary>
		/// Each set writes the whole file at once; Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }
		static T Get<T>(string key, T none) { return values.TryGetValue(key, out object v) && v is T t ? t : none; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			if (Host.prefabs.TryGetValue(path, out Object prefab)) return prefab;
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(dir)) return null;
			// A folder in the path's place is not searched; assets are picked by file name alone,
			// png files become sprites and every other file a text asset.
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
				.Select(Asset).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f).Select(Asset).OfType<T>().ToArray() : new T[0];
		}

		static Object Asset(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			if (Path.GetExtension(file) != ".png") return new TextAsset { name = name, text = File.ReadAllText(file) };
			var texture = new Texture2D(0, 0, TextureFormat.ARGB32, false, false) { name = name };
			texture.LoadPng(File.ReadAllBytes(file));
			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
	}

	// The request completes at construction; as in Unity, its result shows once it is done: from the
	// next frame, which a yield of it waits for.
	public class WWW : IDisposable
	{
		byte[] bytes = new byte[0];
		readonly int frame = Host.frame;
		string failure;
		public string url { get; private set; }
		public string error { get { return Host.frame > frame ? failure : null; } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				using (var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url))
				{
					if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
					using (HttpResponseMessage response = client.Send(request))
					using (var body = new MemoryStream())
					{
						response.Content.ReadAsStream().CopyTo(body);
						bytes = body.ToArray();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { failure = e.Message; }
		}

		public string text { get { return Host.frame > frame ? Encoding.UTF8.GetString(bytes) : string.Empty; } }
		public string data { get { return text; } }
		public void LoadImageIntoTexture(Texture2D texture) { texture.LoadPng(bytes); }
		public void Dispose() { bytes = new byte[0]; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}
}
