using System.IO;

namespace Zenmerio.Droid
{
	public static class FileAdditions
	{
		/// <summary>
		/// The whole text of the file, or the given text when there is no such file.
		/// </summary>
		public static string ReadAllText(string path, string textIfMissing)
		{
			return File.Exists(path) ? File.ReadAllText(path) : textIfMissing;
		}
	}
}
