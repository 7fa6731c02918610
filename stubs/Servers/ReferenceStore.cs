// Stands in for the reference store the app downloads packages from (004 MathrefDownloadModel:
// https://reference-store.example/search/all and /{reference|paidreference}/{Title+Version}), which
// cannot be had here. It holds a package folder: one folder per package, holding the package's
// files as the app installs them (the meta named by its Id, the subject named by the Id plus one,
// the pages). /search/all lists the metas of the free packages as {"MathRefs":[...]}; a package is
// fetched as a zip of its folder, from "paidreference" when its Tags hold "purchase", else from
// "reference", named by its Title and Version joined, with characters a file name may not hold
// made '_'.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Servers
{
	public sealed class ReferenceStore : LoopbackServer
	{
		readonly string _Folder;

		public ReferenceStore (string packageFolder, int port = 0) : base (port)
		{
			_Folder = packageFolder;
		}

		/// <summary>Each package: its folder and its meta (the file whose name, plus one, names a file beside it).</summary>
		IEnumerable<(string folder, JsonObject meta)> Packages ()
		{
			foreach (var folder in Directory.GetDirectories (_Folder).OrderBy (f => f, StringComparer.Ordinal)) {
				var names = Directory.GetFiles (folder).Select (Path.GetFileName).ToList ();
				var id = names.FirstOrDefault (n => names.Contains (AddOne (n)));
				if (id != null)
					yield return (folder, JsonNode.Parse (File.ReadAllText (Path.Combine (folder, id))).AsObject ());
			}
		}

		/// <summary>The hexadecimal Id plus one, as the app names a package's subject.</summary>
		static string AddOne (string id)
		{
			var chars = id.ToCharArray ();
			for (int i = chars.Length - 1; i >= 0; i--) {
				if (chars [i] == 'F' || chars [i] == 'f') {
					chars [i] = '0';
					continue;
				}
				chars [i] = chars [i] == '9' ? 'A' : (char)(chars [i] + 1);
				break;
			}
			return new string (chars);
		}

		static string Text (JsonObject meta, string key) => meta [key]?.GetValue<string> () ?? "";

		static string Container (JsonObject meta) =>
			Text (meta, "Tags").Split ().Any (t => t.ToLowerInvariant () == "purchase") ? "paidreference" : "reference";

		static string BlobName (JsonObject meta) =>
			new string ((Text (meta, "Title") + Text (meta, "Version")).Select (c => "\\/:*?\"<>|\0".Contains (c) || char.IsControl (c) ? '_' : c).ToArray ()).Trim ();

		protected override Answer Get (string path)
		{
			if (path == "/search/all") {
				var list = new JsonArray (Packages ().Where (p => Container (p.meta) == "reference").Select (p => (JsonNode)p.meta.DeepClone ()).ToArray ());
				var json = new JsonObject { ["MathRefs"] = list }.ToJsonString ();
				return new Answer { ContentType = "application/json", Body = Encoding.UTF8.GetBytes (json) };
			}
			var parts = path.Split ('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 2) {
				foreach (var (folder, meta) in Packages ())
					if (Container (meta) == parts [0] && BlobName (meta) == parts [1])
						return new Answer { ContentType = "application/zip", Body = Zip (folder) };
			}
			return Answer.NotFound ();
		}

		static byte [] Zip (string folder)
		{
			var memory = new MemoryStream ();
			using (var zip = new ZipArchive (memory, ZipArchiveMode.Create, true))
				foreach (var file in Directory.GetFiles (folder).OrderBy (f => f, StringComparer.Ordinal))
					zip.CreateEntryFromFile (file, Path.GetFileName (file));
			return memory.ToArray ();
		}
	}
}
