/*
 * Fetches the list of downloadable reference packages and downloads single packages over HTTP,
 * keeping all state in static members shared by every caller. GetAvailablePackages stamps the
 * request time, sets Requested and starts a connection. Its callback parses the list into
 * ReferenceModel, records the success time and sets the final state. A package download feeds its
 * response through LoadGraphcalcOrMathRef and HandleBusy.
 */
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Timers;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;
using System.Threading.Tasks;
using Zenmerio.Model.ReferenceEditor;
using Zenmerio.Common.Internet;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.ReferenceResources
{
	public static class MathrefDownloadModel
	{
		private static Timer _FailTimer;

		public static DateTime LastUpdateDateTime
		{
			get;
			set;
		}

		public static DateTime UpdateRequestDateTime
		{
			get;
			set;
		}

		private static MathrefDownloadState _State
		{
			get;
			set;
		}

		public static MathrefDownloadState State
		{
			get
			{
				// Example: a request made 6000 ms ago with LastUpdateDateTime older than it is
				// both newer than the last update and at least 5000 ms old, so the stored state
				// becomes Failed. A successful fetch sets LastUpdateDateTime after the request
				// time, which keeps this check false.
				if (_State == MathrefDownloadState.Requested)
				{
					var updateRequested = UpdateRequestDateTime;
					var lastUpdate = LastUpdateDateTime;
					var msAgo = updateRequested.MillisecondsBeforeNow();
					var requestFailed = updateRequested > lastUpdate && msAgo >= 5000;
					if (requestFailed)
					{
						_State = MathrefDownloadState.Failed;
					}
				}
				return _State;
			}
			set
			{
				_State = value;
			}
		}

		public static bool ShouldAttemptDownload(bool force)
		{
			bool result = true;
			if (!force)
			{
				var currentDate = DateTime.Now;
				var lastUpdate = LastUpdateDateTime;
				var daysAfterUpdate = currentDate.Subtract(lastUpdate).TotalDays;
				// Skips only when the last update lies strictly between 0 and 1 day ago. Example:
				// 0.5 days ago returns false, while 1.2 days ago or a future timestamp returns
				// true. With no update yet the value is DateTime.MinValue, so the first call
				// downloads.
				if (daysAfterUpdate > 0 && daysAfterUpdate < 1)
				{
					result = false;
				}
			}
			return result;
		}
		private static Timer FailTimer
		{
			set
			{
				_FailTimer = value;
			}
		}
		private static void CheckForFailure()
		{
			// Measured from the last successful update. The closed notification is posted only
			// while the state is still Requested.
			var beforeNow = LastUpdateDateTime.MillisecondsBeforeNow();
			if (beforeNow > 10000)
			{
				if (_State == MathrefDownloadState.Requested)
				{
					WJNotificationCenter.DefaultCenter.Post(NotificationKey.MathrefConnectionClosed);
				}
			}
		}

		public static void GetAvailablePackages(bool force)
		{
			if (ShouldAttemptDownload(force))
			{
				// The request time is set before State, so the State getter's failure check
				// compares against this request.
				UpdateRequestDateTime = DateTime.Now;
				State = MathrefDownloadState.Requested;
				var urlFactory = WJOperatingSystem.Current.GetURLConnectionFactory();
				var url = "https://reference-store.example/search/all";
				var connection = urlFactory.CreateURLConnection(url, aConnection => HandleFetchResponse(aConnection), false);
				FailTimer = new Timer(() =>
				{
					CheckForFailure();
				}, 5010, int.MaxValue);
				connection.Go();
			}
		}

		private static void HandleFetchResponse(IURLConnection connection)
		{
			var success = false;
			try
			{
				// Success needs a completed connection, non-null data and a non-null deserialized
				// list; anything else leaves success false.
				if (connection.GetState() == URLConnectionState.Completed)
				{
					var responseData = connection.GetResponseData();
					if (responseData != null)
					{
						// Rewinds so ReadToEnd gets the whole body.
						responseData.Position = 0;

						var metaModels = JsonConvert.DeserializeObject<ReferenceMetaModelList>(responseData.ReadToEnd());
						if (metaModels != null)
						{
							ReferenceModel.MetasAvailableForDownload = metaModels;
							LastUpdateDateTime = DateTime.Now;
							success = true;
						}
						responseData.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				CommonDebug.NoteException(ex);
			}
			finally
			{
				// Runs on success, failure and exception alike, so after any response the state
				// leaves Requested and listeners are told to refresh.
				State = GetUpdatedState(success);
				WJNotificationCenter.DefaultCenter.Post(NotificationKey.MathrefPackageRefreshed);
			}
		}

		private static async Task HandleDownloadResponse(IURLConnection connection)
		{
			if (connection.GetState() == URLConnectionState.Completed)
			{
				var responseData = connection.GetResponseData();
				if (responseData != null)
				{
					responseData.Position = 0;
					var result = ReferenceModel.LoadGraphcalcOrMathRef(responseData);
					// Passing true makes a calculator file post its loaded notification; any other
					// content is installed as a package.
					await result.HandleBusy(true);
				}
			}
		}

		private static MathrefDownloadState GetUpdatedState(bool downloadSucceeded)
		{
			if (downloadSucceeded)
			{
				return MathrefDownloadState.Downloaded;
			}
			// On failure the result is RetryFailed if the last success was under 365 days ago,
			// otherwise Failed. With no success yet, LastUpdateDateTime is DateTime.MinValue,
			// which gives Failed.
			var timeDifference = DateTime.Now.Subtract(LastUpdateDateTime);
			if (timeDifference.TotalDays < 365)
			{
				return MathrefDownloadState.RetryFailed;
			}
			else
			{
				return MathrefDownloadState.Failed;
			}
		}

		public static void DownloadFromAzure(ReferenceMetaModel meta)
		{
			// DownloadRequested reads back false once 5 seconds have passed since this time, so
			// the flag marks only a recent request.
			meta.DownloadRequestTime = DateTime.Now;
			meta.DownloadRequested = true;
			var urlFactory = WJOperatingSystem.Current.GetURLConnectionFactory();
			var containerName = meta.AzureContainerName;
			var blobName = meta.AzureBlobName;
			var fileUrl = $"https://reference-store.example/{containerName}/{blobName}";
			// The callback starts HandleDownloadResponse without waiting for it, so the callback
			// returns before the package is loaded.
			var connection = urlFactory.CreateURLConnection(fileUrl, conn => HandleDownloadResponse(conn).DoNotAwait());
			connection.Go();
		}
	}
}
