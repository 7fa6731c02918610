/*
 * Downloads the daily exchange rate XML from a fixed address and turns a completed response into
 * an ExchangeRateUpdate stamped with the local time. PerformExchangeRateUpdate stores a new
 * connection in the shared DownloadConnection and starts it. The connection then calls back into
 * HandleResponse, which parses the data and hands the result to the optional completion.
 * GetUpdateText returns null until an update has been started.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Internet;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Retrieves exchange rate updates from the ECB.
	/// </summary>
	static class InternetExchangeRateUpdates
	{
		public const string ExchangeRateRequestString = "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";

		/// <summary>
		/// Replaced on each update request, so readers see only the latest connection.
		/// </summary>
		static IURLConnection DownloadConnection { get; set; }

		public static void PerformExchangeRateUpdate(Action<ExchangeRateUpdate> completion = null)
		{
			DownloadConnection = Zenmerio.Common.WJOperatingSystem.Current.GetURLConnectionFactory()
				.CreateURLConnection(
				ExchangeRateRequestString,
				(IURLConnection aConnection) => HandleResponse(aConnection, completion)
			);
			DownloadConnection.Go();
		}

		public static Stream GetUpdateText()
		{
			return DownloadConnection?.GetResponseData();
		}

		static void LogResponse()
		{
			var reader = new StreamReader(GetUpdateText());
			reader.ReadToEnd();
			var failure = DownloadConnection.GetFailureReason();
		}

		static void HandleResponse(IURLConnection connection, Action<ExchangeRateUpdate> completion = null)
		{
			try
			{
				if (connection.GetState() == URLConnectionState.Completed)
				{
					var stream = connection.GetResponseData();
					if (stream != null)
					{
						// Rewinds so XDocument.Load parses from the first byte.
						stream.Position = 0;
						var newUpdateReceived = new ExchangeRateUpdate(XDocument.Load(stream), DateTime.Now);
						if (completion != null)
						{
							completion(newUpdateReceived);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Parsing and callback exceptions are noted, not rethrown, so a malformed response
				// yields no update.
				CommonDebug.NoteException(e);
			}
		}
	}
}
