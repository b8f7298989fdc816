// Stand-in for the game server: the master data it answers from, read from the same asset bundle files
// the game downloads (AssetBundles/AndroidBundles/master/*: a JSON object whose one asset holds "param",
// the list of rows).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {
	public sealed class Master {
		readonly string bundleDir;
		readonly Dictionary<string, List<JsonObject>> tables = new Dictionary<string, List<JsonObject>>();

		public Master(string assetsDir) { bundleDir = Path.Combine(assetsDir, "AndroidBundles"); }

		/// <summary>The rows of a master bundle, e.g. Rows("master/unit").</summary>
		public List<JsonObject> Rows(string bundle) {
			if (tables.TryGetValue(bundle, out List<JsonObject> rows)) return rows;
			JsonObject root = JsonNode.Parse(File.ReadAllText(Path.Combine(bundleDir, bundle))).AsObject();
			JsonObject asset = root.First().Value.AsObject();
			rows = asset["param"].AsArray().Select(r => r.AsObject()).ToList();
			tables[bundle] = rows;
			return rows;
		}

		/// <summary>The row whose field equals the id, or null.</summary>
		public JsonObject Row(string bundle, string field, int id) {
			return Rows(bundle).FirstOrDefault(r => r[field] != null && (int)r[field] == id);
		}
	}
}
