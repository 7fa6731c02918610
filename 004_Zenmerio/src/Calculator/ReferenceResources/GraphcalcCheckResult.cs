/*
 * Holds the result of checking a stream: either a loaded calculator store with its tables, or the
 * raw bytes rewound for installing as a reference package. HandleBusy uses HasGraphcalc to pick
 * between the two paths and runs the chosen one on a thread-pool task.
 */
using System.IO;
using System.Threading.Tasks;
using Zenmerio.Common;
using Zenmerio.Common.Resources;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using Zenmerio.DataLayer.UserData;
using Zenmerio.DataLayer;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.ReferenceResources
{
	public class GraphcalcCheckResult
	{
		private string _SourcePath;

		public MemoryStore LoadedStore
		{
			get;
			set;
		}

		public TableCache LoadedTables
		{
			get;
			set;
		}
 
        public MemoryStream UnusedStream
        {
            get;
            set;
        }

        public string SourcePath
        {
            set
            {
                _SourcePath = value;
            }
        }

		public GraphcalcCheckResult(MemoryStream memStream)
		{
			// Rewinds the stream so a later package install reads from the first byte.
			memStream.Seek(0, SeekOrigin.Begin);
			UnusedStream = memStream;
		}

		public GraphcalcCheckResult(MemoryStore loadedStore, TableCache loadedTables)
		{
			LoadedStore = loadedStore;
			LoadedTables = loadedTables;
		}
	}

	public static class GraphcalcCheckResultAdditions
	{
		public static bool HasGraphcalc(this GraphcalcCheckResult result)
		{
			bool isGraphcalc = false;
			// True only when both store and tables are set, which the two-argument constructor
			// does when given non-null arguments.
			if (result.LoadedStore != null && result.LoadedTables != null)
			{
				isGraphcalc = true;
			}
			return isGraphcalc;
		}

		/// <summary>
		/// Runs off the calling thread: a calculator file is announced as loaded when notify is
		/// set, anything else is installed as a reference package.
		/// </summary>
		public static Task HandleBusy(this GraphcalcCheckResult result, bool notify)
		{
			return Task.Run(() =>
			{
				if (result.HasGraphcalc())
				{
					if (notify)
					{
						GraphcalcChecks.GraphcalcNotificationCompletion(result);
					}
				}
				else
				{
					// Results built by the stream constructor reach this branch, with UnusedStream
					// already rewound.
					ReferenceModel.InstallPackage(result.UnusedStream);
				}
			});
		}
	}
}
