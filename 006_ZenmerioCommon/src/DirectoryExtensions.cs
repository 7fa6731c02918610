/*
 * Empties a directory tree through the platform file system abstraction, deleting files first and
 * then each subdirectory depth-first.
 */
using System.IO.Abstractions;

namespace Zenmerio.Common
{
	public static class DirectoryExtensions
    {
		// Doesn't delete the directory iteself.
		public static bool RecursivelyDeleteContents(string directoryPath)
        {
			var result = true;
			var fileSystem = WJOperatingSystem.Current.FileSystem;
			if (fileSystem.Directory.Exists(directoryPath))
            {
                try
                {
					foreach (var file in fileSystem.Directory.GetFiles(directoryPath))
					{
						fileSystem.File.Delete(file);
					}
					foreach (var subdir in fileSystem.Directory.GetDirectories(directoryPath))
					{
						// Each subdirectory is emptied before its own Delete call, because the
						// non-recursive Delete needs an empty directory.
						result &= RecursivelyDeleteContents(subdir);
						fileSystem.Directory.Delete(subdir);
					}
				}
                catch
                {
					// The first exception ends the pass and leaves the later entries in place; a
					// directory that does not exist returns true.
					result = false;
                }
            }
			return result;
        }
    }
}
