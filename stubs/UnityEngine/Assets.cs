// Stand-in for the Unity engine's assets and downloads: Sprite, Texture, AudioClip, Material and Font are
// blank placeholders (the game ships no art); WWW sends http(s) requests through HttpClient and finishes
// before it is returned, and reads file:// paths from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine {

	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object {
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; }
		public Texture mainTexture { get; set; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which sets the named colour property on the
		/// material's shader.
		/// </summary>
		public void SetColor(string name, Color value) { }
	}
	public class Font : Object { public Material material { get; set; } = new Material(); }
	public class AudioClip : Object {
		/// <summary>
		/// A fixed one second unless set, unlike Unity, where it is the clip's real length.
		/// </summary>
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
		/// <summary>
		/// Always true here, as the constructor blocks until the request finishes, unlike Unity's
		/// WWW, which downloads in the background and becomes done later.
		/// </summary>
		public bool isDone { get { return true; } }
		public override bool keepWaiting { get { return false; } }

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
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
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public AssetBundle assetBundle { get { return error == null ? AssetBundle.LoadFromMemory(bytes) : null; } }
		public void Dispose() { }
	}
}
