using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Zenmerio.Common.Notifications;
using Zenmerio.Model.Export;
using Zenmerio.Model.ReferenceEditor;

namespace Zenmerio.Calculator.ReferenceResources
{
	/// <summary>
	/// The reference packages on the device. Each package is a folder under the uncompressed
	/// reference path holding its meta (a file named by the meta Id) and its root subject (named by
	/// the Id plus one, as ExportSubjectModels.Downloaded reads it). A deleted package moves to the
	/// "Deleted" folder there, from which it can be recovered.
	/// </summary>
	public static class ReferenceModel
	{
		const string DeletedFolderName = "Deleted";

		/// <summary>
		/// Set once Launch has read the installed packages.
		/// </summary>
		public static ManualResetEventSlim UncompressedLoaded { get; } = new ManualResetEventSlim(false);

		public static List<ReferenceMetaModel> KnownMetas { get; private set; } = new List<ReferenceMetaModel>();

		public static List<ReferenceMetaModel> DeletedMetas { get; private set; } = new List<ReferenceMetaModel>();

		/// <summary>
		/// Null until the first fetch of the download list succeeds.
		/// </summary>
		public static ReferenceMetaModelList MetasAvailableForDownload { get; set; }

		private static string DeletedPath(string root)
		{
			return Path.Combine(root, DeletedFolderName);
		}

		/// <summary>
		/// Reads the installed and the deleted packages, then tells the reference root to reload.
		/// </summary>
		public static void Launch()
		{
			var root = CalculatorReferenceFunctions.Current.GetUncompressedReferencePath();
			KnownMetas = MetasIn(root);
			DeletedMetas = MetasIn(DeletedPath(root));
			UncompressedLoaded.Set();
			WJNotificationCenter.DefaultCenter.Post(NotificationKey.ReferenceUnzip);
		}

		/// <summary>
		/// A folder is a package when it holds a meta file whose Id plus one names a subject file
		/// beside it; other folders and unreadable metas are skipped.
		/// </summary>
		private static List<ReferenceMetaModel> MetasIn(string directory)
		{
			var result = new List<ReferenceMetaModel>();
			if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
			{
				return result;
			}
			foreach (var packageDirectory in Directory.GetDirectories(directory))
			{
				foreach (var file in Directory.GetFiles(packageDirectory))
				{
					var id = Path.GetFileName(file);
					if (!File.Exists(Path.Combine(packageDirectory, ExportSubjectModels.AddOneToGuid(id))))
					{
						continue;
					}
					var meta = JsonConvert.DeserializeObject<ReferenceMetaModel>(File.ReadAllText(file));
					if (meta != null && meta.Id == id)
					{
						meta.UncompressedDirectoryPath = packageDirectory;
						meta.UncompressedName = Path.GetFileName(packageDirectory);
						result.Add(meta);
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// A downloaded file is a calculator file, which loads as a store, or else a reference
		/// package, kept as the unread stream that HandleBusy installs.
		/// </summary>
		public static GraphcalcCheckResult LoadGraphcalcOrMathRef(Stream stream)
		{
			return GraphcalcChecks.FromStream(stream);
		}

		/// <summary>
		/// Unpacks a package (a zip holding the meta file, named by the meta Id, beside its subject
		/// and page files) into a folder named after its title under the uncompressed reference
		/// path, then reads the installed packages again. A zip without a meta installs nothing.
		/// </summary>
		public static void InstallPackage(Stream zip)
		{
			using (var archive = new ZipArchive(zip, ZipArchiveMode.Read, true))
			{
				var names = archive.Entries.Select(e => e.FullName).ToList();
				// As in MetasIn: the meta's Id names its own file, and the Id plus one its subject.
				var meta = archive.Entries.Where(e => names.Contains(ExportSubjectModels.AddOneToGuid(e.FullName)))
					.Select(e => new { e.FullName, Meta = ReadMeta(e) }).FirstOrDefault(m => m.Meta?.Id == m.FullName)?.Meta;
				if (meta == null)
				{
					return;
				}
				var root = CalculatorReferenceFunctions.Current.GetUncompressedReferencePath();
				var directory = Path.Combine(root, meta.SuggestUncompressedDirectoryName());
				Directory.CreateDirectory(directory);
				archive.ExtractToDirectory(directory, true);
			}
			Launch();
		}

		private static ReferenceMetaModel ReadMeta(ZipArchiveEntry entry)
		{
			using (var reader = new StreamReader(entry.Open()))
			{
				return JsonConvert.DeserializeObject<ReferenceMetaModel>(reader.ReadToEnd());
			}
		}

		/// <summary>
		/// Moves the package folder into the deleted folder, keeping its name.
		/// </summary>
		public static void DeleteDatabaseWithMeta(ReferenceMetaModel meta)
		{
			var root = CalculatorReferenceFunctions.Current.GetUncompressedReferencePath();
			var deleted = DeletedPath(root);
			Directory.CreateDirectory(deleted);
			MovePackage(meta, deleted, KnownMetas, DeletedMetas);
		}

		/// <summary>
		/// Moves a deleted package back among the installed ones.
		/// </summary>
		public static void UndeleteDatabaseWithMeta(ReferenceMetaModel meta)
		{
			var root = CalculatorReferenceFunctions.Current.GetUncompressedReferencePath();
			MovePackage(meta, root, DeletedMetas, KnownMetas);
		}

		private static void MovePackage(ReferenceMetaModel meta, string toDirectory, List<ReferenceMetaModel> from, List<ReferenceMetaModel> to)
		{
			var target = Path.Combine(toDirectory, meta.UncompressedName);
			Directory.Move(meta.UncompressedDirectoryPath, target);
			meta.UncompressedDirectoryPath = target;
			from.Remove(meta);
			to.Add(meta);
			WJNotificationCenter.DefaultCenter.Post(NotificationKey.ReferenceUnzip);
		}
	}
}
