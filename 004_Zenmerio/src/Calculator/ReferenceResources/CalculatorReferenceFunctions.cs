/*
 * Defines the platform hooks the reference code reaches through one shared instance: local paths,
 * purchases, a launch file source, inbox clearing and the built-in resource location. A platform
 * assigns a subclass to Current before the reference code runs.
 */
using System.IO;
using Zenmerio.Common;
using Zenmerio.Common.Resources;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Zenmerio.Common.Timers;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Internet;
using System.Diagnostics.CodeAnalysis;
using Zenmerio.DataLayer;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.Calculator.ReferenceResources
{
	public abstract class CalculatorReferenceFunctions
	{
		/// <summary>
		/// Read by ReferenceMetaModels.Root and ExportSubjectModels, which dereference it directly,
		/// so it must be assigned before either is used.
		/// </summary>
		public static CalculatorReferenceFunctions Current
		{
			get;
			set;
		}

		public string GetUncompressedReferencePath()
		{
			var result = GetUncompressedReferencePathImplementation();
			// A null or empty path skips directory creation and is returned unchanged;
			// CreateDirectory does nothing when the directory already exists.
			if (result.IsNonempty())
			{
				Directory.CreateDirectory(result);
			}
			return result;
		}

        /// <returns>Null if the purchase has not been bought</returns>
        public virtual string GetPurchaseForName(string subjectName)
		{
            return null;
		}

        /// <summary>
        /// Default separators are forward slash and backslash; subclasses can override the set.
        /// </summary>
        public virtual char[] PossibleCompressedDBDirectorySeparatorCharArray()
        {
            return "/\\".ToCharArray();
        }

        public abstract IFileSource LaunchFileSource();

		protected abstract string GetUncompressedReferencePathImplementation();

        public abstract void ClearInbox();

        public abstract string BuiltInReferenceResourceUri();
	}
}
