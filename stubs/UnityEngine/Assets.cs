// Stand-in for the Unity engine's assets and downloads: Sprite, Texture, Texture2D, AudioClip, Material,
// Shader, Font, TextAsset and Mesh are blank placeholders (the game ships no art); WWW sends http(s)
// requests through HttpClient and finishes before it is returned, and reads file:// paths from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine {

	public class Texture : Object {
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}
	public class Texture2D : Texture {
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data) { return data != null; }
	}
	public class Sprite : Object {
		public Texture2D texture { get; set; } = new Texture2D();
		public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
		public Vector2 pivot { get; set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, pivot = pivot }; }
	}
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object {
		public Material() { }
		public Material(Material source) { color = source.color; shader = source.shader; mainTexture = source.mainTexture; }
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public void SetColor(string name, Color value) { properties[name] = value; if (name == "_Color") color = value; }
		public Color GetColor(string name) { return properties.TryGetValue(name, out object v) ? (Color)v : color; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { return properties.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public bool HasProperty(string name) { return true; }
	}
	public class Font : Object { public Material material { get; set; } = new Material(); }
	public class Mesh : Object { }
	public class TextAsset : Object {
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; set; } = "";
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
	}
	public class AudioClip : Object {
		public float length { get; set; } = 1f;
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")))); } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}

	public class WWW : CustomYieldInstruction, IDisposable {
		static readonly HttpClient client = new HttpClient();
		public string url { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public float uploadProgress { get { return 1f; } }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		public override bool keepWaiting { get { return false; } }

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			this.url = url;
			try {
				if (url.StartsWith("file://")) {
					string path = url.Substring("file://".Length);
					if (File.Exists(path)) bytes = File.ReadAllBytes(path);
					else error = "Couldn't open file " + path;
					return;
				}
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null) {
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers) {
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && req.Content != null) {
							req.Content.Headers.Remove("Content-Type");
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						} else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				HttpResponseMessage res = client.Send(req);
				using (MemoryStream ms = new MemoryStream()) { res.Content.ReadAsStream().CopyTo(ms); bytes = ms.ToArray(); }
				foreach (var h in res.Headers.Concat(res.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public Texture2D texture { get { return new Texture2D(); } }
		public AudioClip GetAudioClip() { return new AudioClip(); }
		public AssetBundle assetBundle { get { return error == null ? AssetBundle.LoadFromMemory(bytes) : null; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public void Dispose() { }
	}
}
