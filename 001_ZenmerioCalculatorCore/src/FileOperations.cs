/*
 * Renames files to backup and autosave names. MoveToBackup does nothing when the source is missing
 * and otherwise replaces any existing target. MoveToAutosave moves a file to "autosave" in the
 * same directory, keeping its extension, after first moving the previous autosave to its deleted
 * backup.
 */
using System.IO;
using Zenmerio.Common;
using System.IO.Abstractions;

namespace Zenmerio.Calculator.Core
{
	public static class FileOperations
	{
		public const string DeletedSuffix = "deleted";

		public static void MoveToBackup(string path, string backupPath)
		{
			if (File.Exists(path))
			{
				if (File.Exists(backupPath))
				{
					File.Delete(backupPath);
				}
				File.Move(path, backupPath);
			}
		}


		public static void MoveToAutosave(string sourcePath)
		{
			IFileSystem system = WJOperatingSystem.Current.FileSystem;
			IPath path = system.Path;

			if (system.File.Exists(sourcePath))
			{
				string extension = path.GetExtension(sourcePath);
				string directory = path.GetDirectoryName(sourcePath);
				string autosaveFile = path.Combine(directory, "autosave");
				string savePath = path.ChangeExtension(autosaveFile, extension);
				// For example, "dir/a.graphcalc" gives "dir/autosave.graphcalc" and the backup
				// name "dir/autosave.graphcalcdeleted".
				string deletedPath = path.ChangeExtension(autosaveFile, extension + DeletedSuffix);
				MoveToBackup(savePath, deletedPath);
				MoveToBackup(sourcePath, savePath);
			}
		}
	}
}
