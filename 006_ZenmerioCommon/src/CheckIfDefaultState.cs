/*
 * Walks an object's values as a read-only check, comparing each value it is handed with that
 * value's default and changing nothing. Every Perform method returns its input untouched and ANDs
 * its comparison into Result. Result starts true and, once any value differs, stays false for the
 * life of the instance. Callers run one instance over all members and then read GetResult.
 */
using System;
using System.Collections.Generic;

using Zenmerio.Common.Debugging;
using Zenmerio.Common.UserData;

namespace Zenmerio.Common
{
	public class CheckIfDefaultState : DictionaryOperation
	{
		public override FlexibleDictionaryOperationType OperationType => FlexibleDictionaryOperationType.Check;

		public override DictionaryOperation CloneDictionaryOperation() => new CheckIfDefaultState(this);

		/// <summary>
		/// Copies only the Target from the original; Result starts again at true rather than taking
		/// the original's value.
		/// </summary>
		public CheckIfDefaultState(CheckIfDefaultState cloneMe)
			: base(cloneMe)
		{
			Result = true;
		}

		public override List<T> PerformList<T>(
			List<T> inputValue,
			Func<T, GenericAttribute> encodeEntry,
			Func<GenericAttribute, int, T> decodeEntry,
			Func<int, string> memberKey,
			int loadDepth,
			Predicate<GenericAttribute> discard = null)
		{
			int index = 0;
			foreach (var item in inputValue)
			{
				var key = memberKey(index);
				var defaultAttribute = encodeEntry(item);
				// The default for an entry is the encoding of whatever decodeEntry builds from a
				// null attribute at this position. The local function captures index and is called
				// before index++ runs, so it sees the current position.
				GenericAttribute getDefault() => encodeEntry(decodeEntry(null, index));
				// The list is returned unchanged; only Result is affected.
				CommonDebug.Ignore(this.PerformAttribute(defaultAttribute, key, getDefault));
				index++;
			}
			return inputValue;
		}

		public bool Result { get; set; }
		public override bool GetResult() => Result;

		/// <summary>
		/// Uses an empty key-value table as its target; none of the Perform methods in this class
		/// read or write Target.
		/// </summary>
		public CheckIfDefaultState() : base(KeyValueTables.Empty())
		{
			Result = true;
		}

		public override string PerformString(
			string inputValue,
			string key,
			Func<string> getDefaultValue)
		{
			var newResult = inputValue == getDefaultValue();
			// The &= keeps Result false once any earlier comparison failed: a match, then a
			// mismatch, then a match leaves false.
			Result &= newResult;
			return inputValue;
		}

		public override bool PerformBool(bool inputValue, string key, bool defaultValue)
		{
			var newResult = inputValue == defaultValue;
			Result &= newResult;
			return inputValue;
		}

		public override float PerformFloat(float inputValue, string key, float defaultValue)
		{
			// This is exact equality, and a float NaN never equals anything, so a NaN value clears
			// Result even when the default is also NaN.
			var newResult = inputValue == defaultValue;
			Result &= newResult;
			return inputValue;
		}

		public override int PerformInt(int inputValue, string key, int defaultValue)
		{
			var newResult = inputValue == defaultValue;
			Result &= newResult;
			return inputValue;
		}

		public override byte PerformByte(byte inputValue, string key, byte defaultValue)
		{
			var newResult = inputValue == defaultValue;
			Result &= newResult;
			return inputValue;
		}

		public override double PerformDouble(double inputValue, string key, double defaultValue)
		{
			var newResult = inputValue == defaultValue;
			Result &= newResult;
			return inputValue;
		}

		public override DateTime PerformDateTime(DateTime inputValue, string key, DateTime defaultValue)
		{
			var newResult = inputValue == defaultValue;
			Result &= newResult;
			return inputValue;
		}

		public override GenericAttribute PerformAttribute(
			GenericAttribute inputValue,
			string key,
			Func<GenericAttribute> getDefaultValue)
		{
			// EqualsAttribute decides equality, and getDefaultValue is called once per check.
			var newResult = inputValue.EqualsAttribute(getDefaultValue());
			Result &= newResult;
			return inputValue;
		}
	}
}
