/*
 * Builds subject trees from JSON. The built-in global root is read once from embedded resources,
 * and trees of downloaded packages are read from disk asynchronously. Unreadable JSON gives a
 * shared placeholder tree holding one error row. A downloaded tree's file name is the package id
 * incremented by AddOneToGuid.
 */
using System;
using System.Linq;
using Zenmerio.Common;
using System.IO;
using Newtonsoft.Json;
using Zenmerio.Common.Resources;
using Zenmerio.Model.ReferenceEditor;
using System.Threading.Tasks;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Model.Export
{
    public class ExportSubjectModels
    {
        /// <summary>
        /// Treats the string as a hex number and adds one from the rightmost character. F or f
        /// becomes 0 and carries left, 9 becomes A, and any other character moves up one code
        /// point. Example: 12AF gives 12B0 and 19 gives 1A. A string of only F's wraps to all
        /// zeros.
        /// </summary>
        public static string AddOneToGuid(string guid)
        {
            var guidAsChars = guid.ToCharArray();
            for (int i = guidAsChars.Count() - 1; i >= 0; --i)
            {
                var charToIncrement = guidAsChars[i];
                if (charToIncrement == 'F' || charToIncrement == 'f')
                {
                    guidAsChars[i] = '0';
                }
                else if (charToIncrement == '9')
                {
                    guidAsChars[i] = 'A';
                    break;
                }
                else
                {
                    guidAsChars[i] = (char)(charToIncrement + 1);
                    break;
                }
            }
            return new string(guidAsChars);
        }

		private static ExportSubjectModel _DamagedOrMissing
		{
			get;
			set;
		}

		public static ExportSubjectModel FromJson(string json)
		{
			// The lambda supplies the DamagedOrMissing tree as the fallback value.
			return json.SafeDeserializeObject(() => DamagedOrMissing);
		}

		public static ExportSubjectModel DamagedOrMissing
		{
			get
			{
				// Created on first use and then shared, so every caller gets the same instance and
				// any change to its Children is seen by all.
				if (_DamagedOrMissing == null)
				{
					_DamagedOrMissing = new ExportSubjectModel();
                    var errorChild = Calculator.Core.ExportSubjectRowModels.DamagedOrMissing();
					_DamagedOrMissing.Children.Add(errorChild);
				}
				return _DamagedOrMissing;
			}
		}

		private static void ComputeGlobalRoot()
		{
			var pathCombiner = PathCombiners.Embedded;
			Func<string, string> embeddedGetString = s => ReferenceResourceProvider.Provider.StringFromFile(s, false, true);
			// The same id string as ReferenceMetaModels.Root, used here as the file name.
			var filename = "B6DC6A43838E427B";
			var result = ComputeRootSubjectModel(ReferenceMetaModels.Root, filename, pathCombiner, embeddedGetString);
            // Removes purchase rows for which the platform reports no purchase; rows with any
            // other action always stay.
            result.Children.RemoveAll(item =>
            {
                if (item.RowAction == SubjectAction.Purchase)
                {
                    var purchaseModel = CalculatorReferenceFunctions.Current.GetPurchaseForName(item.Text);
                    return purchaseModel == null;
                }
                return false;
			});
			_GlobalRoot = result;
		}

		private static ExportSubjectModel _GlobalRoot
		{
			get;
			set;
		}

		public static ExportSubjectModel GlobalRoot()
		{
			// Passes the getter, the lock and ComputeGlobalRoot, which stores its result in
			// _GlobalRoot instead of returning it.
			return LockAdditions.GetOrCreate(() => _GlobalRoot, GlobalRootLock, ComputeGlobalRoot);
		}

		public static ExportSubjectModel ComputeRootSubjectModel(ReferenceMetaModel meta, string filename, Func<string, string, string> pathCombiner, Func<string, string> slowStringGetter)
		{
			var directory = meta.UncompressedDirectoryPath;
			var fullPath = pathCombiner(directory, filename);
			return FromJson(slowStringGetter(fullPath));
		}

		public async static Task<ExportSubjectModel> ComputeRootSubjectModelAsync(ReferenceMetaModel meta, string filename, Func<string, string, string> pathCombiner, Func<string, Task<string>> asyncStringGetter)
		{
			var directory = meta.UncompressedDirectoryPath;
			ExportSubjectModel result = null;
			// Returns null rather than the placeholder when the directory or filename is null or
			// the reader yields null. Only non-null text goes through FromJson.
			if (directory != null && filename != null)
			{
				var fullPath = pathCombiner(directory, filename);
				var contentKey = await asyncStringGetter(fullPath);
				if (contentKey != null)
				{
					result = FromJson(contentKey);
				}
			}
			return result;
		}

		public async static Task<ExportSubjectModel> Downloaded(ReferenceMetaModel meta)
		{
			var uncompressedFileName = meta.UncompressedName;
			// The tree file is named after the package id plus one, so an id ending in 0 reads the
			// file ending in 1.
			var plusOneId = AddOneToGuid(meta.Id);
			var directory = meta.UncompressedDirectoryPath;
			Func<string, string, string> pathCombiner = (s1, s2) => Path.Combine(s1, s2);
			// Reads run on the thread pool. A missing file makes ReadAllText throw, and the
			// exception surfaces where the task is awaited.
			Func<string, Task<string>> asyncFileReader = path => Task.Run(() => File.ReadAllText(path));
			return await ComputeRootSubjectModelAsync(meta, plusOneId, pathCombiner, asyncFileReader);
		}

		/// <summary>
		/// Static field initializers run before any static method here executes, so the lock exists
		/// before GlobalRoot first uses it.
		/// </summary>
		private static object GlobalRootLock = new object();
    }
}
