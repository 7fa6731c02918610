/*
 * Decides whether a stream holds a calculator file by trying to load it as a memory store. Any
 * other content falls back to a result that keeps the bytes. Also exposes the callbacks used once
 * a result is known.
 */
using System;
using System.IO;
using Zenmerio.Common;
using Zenmerio.Common.Resources;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenmerio.Common.Notifications;
using Zenmerio.DataLayer.UserData;
using Zenmerio.DataLayer;

namespace Zenmerio.Calculator.ReferenceResources
{
	public static class GraphcalcChecks
	{
		public static GraphcalcCheckResult FromStream(Stream stream, string optionalPath = null)
		{
			GraphcalcCheckResult result = null;
			// The lambda copies the source into a new MemoryStream, which the rewinds and reads
			// below rely on.
			var memStream = stream.ReturnOrConvert<MemoryStream, Stream>(str =>
			{
				var newStream = new MemoryStream();
				str.CopyTo(newStream);
				return newStream;
			});
			try
			{
				memStream.Seek(0, SeekOrigin.Begin);
				var memReader = memStream.ReadToEnd();
				// Only text that is more than 90% ASCII is tried as a store; any exception during
				// loading is swallowed and the stream result is used instead.
				if (memReader.AsciiProportion() > .9)
				{
					var store = Stores.Memory(memReader);
					var tableStore = new TableCache();
					store.Load(null, tableStore.GetAllTables());
					result = new GraphcalcCheckResult(store, tableStore);
				}
			}
			catch
			{

			}
			// Null here means the content was not text enough or failed to load.
			result = result ?? new GraphcalcCheckResult(memStream);
			result.SourcePath = optionalPath;
			return result;
		}

		public static Action<GraphcalcCheckResult> GraphcalcNotificationCompletion
		{
			get
			{
				return result =>
				{
					var tableCache = result.LoadedTables;
					// The loaded tables travel as the notification payload.
					WJNotificationCenter.DefaultCenter.Post(NotificationKey.GraphCalcLoaded, null, tableCache);
				};
			}
		}
		private static Action<GraphcalcCheckResult> _PutFileWhereItBelongs = ActionFactory.TypedNoOp<GraphcalcCheckResult>;
        
		public static Action<GraphcalcCheckResult> PutFileWhereItBelongs
		{
			get
			{
				return _PutFileWhereItBelongs;
			}
		}
	}
}
