/*
 * Shared file name constants for saved calculator files, their deleted counterparts, the global
 * store and an emailed graph image.
 */
namespace Zenmerio.Common
{
	public static class Filenames
	{

		public const string CalculatorFileExtension = "graphcalc";
		public const string DeletedCalculatorFileExtension = "graphcalcdeleted";

		/// <summary>
		/// Concatenates to "global.graphcalcglobal".
		/// </summary>
		public const string GlobalStoreFilename = "global." + CalculatorFileExtension + "global";

		public const string SingleWindowSystemDefaultGraphcalcFilename = "default";
		/// <summary>
		/// Computed once, at type initialization, by the current operating system's path helper.
		/// </summary>
		public static string SingleWindowSystemDefaultGraphcalcFilenameWithExtension {get;} =
		WJOperatingSystem.Current.FileSystem.Path.ChangeExtension (
			SingleWindowSystemDefaultGraphcalcFilename,
			CalculatorFileExtension);


		public const string GraphEmailAttachment = "graph.png";

	}
}
