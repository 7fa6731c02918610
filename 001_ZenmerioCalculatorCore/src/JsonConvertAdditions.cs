/*
 * Deserializes and serializes expression objects with the calculator's JSON settings. Each JSON
 * string being deserialized is recorded in a shared set, guarded by a lock, while the parse runs.
 * A failed parse is reported and replaced by a fallback value, except in test runs, where the
 * exception is rethrown.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Json;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core
{
	static class JsonConvertAdditions
    {
		static object _LockOnMe = new object();
		static HashSet<string> _CurrentlyDeserializingStrings
		{
			get;
			set;
		}
		/// <summary>
		/// The getter creates the set on first use. The callers here reach it only inside the lock.
		/// </summary>
		public static HashSet<string> CurrentlyDeserializingStrings
		{
			get
			{
				if (_CurrentlyDeserializingStrings == null)
					_CurrentlyDeserializingStrings = new HashSet<string>();
				return _CurrentlyDeserializingStrings;
			}
		}
		static T Handle<T>(Exception e)
		{
			return default(T);
		}
		public static T DeserializeExpressionObject<T>(string rawJson, Func<T> valueToReturnIfNullOrBadJson = null, bool escapeFirst = false)
		{
			string json;
			// escapeFirst turns rawJson into a JSON string literal, so abc becomes "abc" and
			// deserializes to the text itself.
			if (escapeFirst)
				json = JsonConvert.SerializeObject(rawJson);
			else
				json = rawJson;
			if (valueToReturnIfNullOrBadJson == null)
				valueToReturnIfNullOrBadJson = () => default(T);
			if (json == null)
				return valueToReturnIfNullOrBadJson();
			// This is a set, so the same string deserialized twice at once is stored once. The
			// first call to finish removes it for both calls.
			lock (_LockOnMe)
				CurrentlyDeserializingStrings.Add(json);
			var operationString = "Creating expression object from " + json;
			CommonDebug.RecordOperation(operationString);
			try
			{
				return JsonConvert.DeserializeObject<T>(json, CalculatorJsonSerializerSettings.DeserializeExpressionObjects);
			}
			catch (Exception e)
			{
				object thing = null;
				try
				{
					// A second, untyped parse is tried and its result kept only for debugging. Its
					// own failure is swallowed.
					thing = JsonConvert.DeserializeObject(json);
				}
				catch { }
				CommonDebug.Ignore(thing);
				e.HandleViaOS();
				if (WJOperatingSystem.Current.IsTest())
				{
					throw;
				}

				return valueToReturnIfNullOrBadJson();
			}
			finally
			{
				// This runs on success, on the fallback return, and on the rethrow, so the string
				// never stays in the set.
				lock (_LockOnMe)
					CurrentlyDeserializingStrings.Remove(json);
			}
		}

		public static string SerializeExpressionObject<T>(T expressionObject, bool preserveStrings)
		{
			JsonSerializerSettings serializerOptions = preserveStrings ? CalculatorJsonSerializerSettings.PreserveStrings : CalculatorJsonSerializerSettings.TypicalExpression;
			var response = JsonConvert.SerializeObject(expressionObject, serializerOptions);
			return response;
		}

	}
}
