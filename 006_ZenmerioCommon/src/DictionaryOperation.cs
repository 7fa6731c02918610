/*
 * Defines an operation that is pushed through an object's members one value at a time, with Target
 * holding the dictionary being read or written. Subclasses decide what each visit means: a typed
 * Perform call receives the current value, its key and a default, and returns the value the member
 * should take. The extension methods build richer shapes on top of PerformAttribute. Lists become
 * array attributes, nested objects get a sub-dictionary and a cloned operation, and string maps
 * are wrapped as dictionary attributes. Several helpers only rebuild the caller's values when
 * OperationType is Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common.Debugging;
using Zenmerio.Common.UserData;

namespace Zenmerio.Common
{
	public abstract class DictionaryOperation
	{
		public abstract DictionaryOperation CloneDictionaryOperation();
		/// <summary>
		/// A clone shares the original's Target object; PerformNested then points the clone at a
		/// sub-dictionary.
		/// </summary>
		protected DictionaryOperation(DictionaryOperation cloneMe)
			: this(cloneMe.Target)
		{
		}

		/// <summary>
		/// An operation with no outcome reports true; CheckIfDefaultState overrides this with its
		/// accumulated result.
		/// </summary>
		public virtual bool GetResult() => true;
		public IFlexibleDictionary Target { get; set; }
		public DictionaryOperation(IFlexibleDictionary target)
		{
			Target = target;
		}

		public abstract FlexibleDictionaryOperationType OperationType { get; }

		#region PerformXXX Helpers
		public abstract List<T> PerformList<T>(
			List<T> inputValue,
			Func<T, GenericAttribute> encodeEntry,
			Func<GenericAttribute, int, T> decodeEntry,
			Func<int, string> memberKey,
			int loadDepth,
			Predicate<GenericAttribute> discard = null);
		#endregion

		#region typed Perform functions.
		public abstract string PerformString(string inputValue, string key, Func<string> getDefaultValue);

		/// <summary>
		/// Falls back to the plain string path unless a subclass overrides it.
		/// </summary>
		public virtual string PerformWrappedString(
			string inputValue,
			string key,
			Func<string> getDefaultValue) =>
			PerformString(inputValue, key, getDefaultValue);

		public abstract int PerformInt(int inputValue, string key, int defaultValue);
		public abstract byte PerformByte(byte inputValue, string key, byte defaultValue);
		public abstract float PerformFloat(float inputValue, string key, float defaultValue);
		public abstract double PerformDouble(double inputValue, string key, double defaultValue);
		public abstract bool PerformBool(bool inputValue, string key, bool defaultValue);
		public abstract DateTime PerformDateTime(DateTime inputValue, string key, DateTime defaultValue);

		public abstract GenericAttribute PerformAttribute(
			GenericAttribute inputValue,
			string key,
			Func<GenericAttribute> getDefaultValue);
		#endregion

		/// <summary>
		/// Both report false unless a subclass overrides them.
		/// </summary>
		public virtual bool IsLoad() => false;
		public virtual bool IsSave() => false;
	}

	public static class DictionaryOperationAdditions
	{
		/// <summary>
		/// These overloads wrap a fixed default in a function, so that the core overloads, which
		/// take default factories, can be used.
		/// </summary>
		public static GenericAttribute PerformAttribute(
			this DictionaryOperation op,
			GenericAttribute inputValue,
			string key,
			GenericAttribute defaultValue)
			=> op.PerformAttribute(inputValue, key, () => defaultValue);

		public static string PerformString(
			this DictionaryOperation op,
			string inputValue,
			string key,
			string defaultValue)
			=> op.PerformString(inputValue, key, () => defaultValue);

		/// <summary>
		/// Wraps the list as an array attribute with an empty ArrayAttribute as the default. The
		/// returned array is then turned back into a fresh list of payload strings, whatever the
		/// operation type.
		/// </summary>
		public static List<string> PerformStringList(
			this DictionaryOperation op,
			List<string> inputValue,
			string key,
			string defaultValue)
		{
			var dwInput = ArrayAttributes.WrapGeneric(inputValue);
			var dw = op.PerformAttribute(dwInput, key, () => new ArrayAttribute()) as ArrayAttribute;
			var result = new List<string>();

			foreach (var attr in dw)
			{
				result.Add(attr.PayloadString());
			}
			return result;
		}

		/// <summary>
		/// Stores each entry as a dictionary attribute. Entries are encoded with
		/// DictionaryAttributes.Load and rebuilt by handing the stored DictionaryAttribute and
		/// constructor to IDictionaryOperationTargetAdditions.Load.
		/// </summary>
		public static List<T> PerformArrayList<T>(
			this DictionaryOperation op,
			List<T> inputValue,
			string key,
			Func<T> constructor,
			Func<List<T>> getDefaultList = null)
			where T : IDictionaryOperationTarget
		{
			getDefaultList = getDefaultList ?? (() => new List<T>());

			GenericAttribute toAttribute(T t) => DictionaryAttributes.Load(t);
			T fromAttribute(GenericAttribute attr, int i)
			{
				var upper = attr as DictionaryAttribute;
				return IDictionaryOperationTargetAdditions.Load<T>(constructor, upper);
			}

			return op.PerformArrayList(inputValue, toAttribute, fromAttribute, key);
		}

		/// <summary>
		/// The core list helper: the whole input list is encoded as one array attribute and passed
		/// through PerformAttribute, with itself as the default.
		/// </summary>
		public static List<T> PerformArrayList<T>(
			this DictionaryOperation op,
			List<T> inputValue,
			Func<T, GenericAttribute> entryToAttribute,
			Func<GenericAttribute, int, T> attrToEntry,
			string key,
			Predicate<GenericAttribute> discard = null)
		{
			var inputArray = ArrayAttributes.Wrap(inputValue.SafeSelect((t) => entryToAttribute(t)));

			var iskeyed = op.Target.ContainsKey(key);
			var isload = op.OperationType == FlexibleDictionaryOperationType.Load;
			// A load with no stored entry under key is skipped entirely, so the caller's list
			// comes back untouched, even if null; every other case runs the operation.
			if (iskeyed || !isload)
			{
				var tmpGA = op.PerformAttribute(inputArray, key, inputArray);
				var array = tmpGA as ArrayAttribute;
				// A null list is replaced by a new empty one, so the result is never null once the
				// operation has run.
				if (inputValue == null)
				{
					inputValue = new List<T>();
				}
				else if (isload)
				{
					// On a load the caller's list is cleared and refilled in place, so anyone
					// holding the same list sees the loaded entries.
					inputValue.Clear();
				}
				if (isload)
				{
					if (array != null)
					{
						foreach (var attrpair in array)
						{
							// Because the list was emptied first, inputValue.Count is the position
							// the new entry will take: 0, 1 and 2 for a three-element array.
							var newL = attrToEntry(attrpair, inputValue.Count);
							inputValue.Add(newL);
						}
					}
					else
					{
						CommonDebug.Ignore(tmpGA?.PayloadObject);
					}
				}
			}

			return inputValue;
		}

		/// <summary>
		/// Decodes each stored entry starting from getDefaultValue(i). When an attribute exists,
		/// the converter then visits it with that default as its starting value.
		/// </summary>
		public static List<T> PerformList<T>(
			this DictionaryOperation op,
			List<T> inputValue,
			AttributeConverter<T> converter,
			Func<int, string> newKey,
			int loadDepth,
			Func<int, T> getDefaultValue,
			Predicate<GenericAttribute> discard = null)
		{
			GenericAttribute toAttribute(T t) => converter.ToAttribute(t);
			T fromAttribute(GenericAttribute attr, int i)
			{
				var result = getDefaultValue(i);
				if (attr != null)
				{
					// Setup runs before Accept so that the converter's value source is the default
					// just built.
					converter.Setup(() => result, true);
					result = attr.Accept<T>(converter);
				}
				return result;
			}

			return op.PerformList<T>(inputValue, toAttribute, fromAttribute, newKey, loadDepth, discard);
		}

		public static T PerformViaConverter<T>(
			this DictionaryOperation op,
			string key,
			AttributeConverter<T> converter,
			T input,
			Func<T> factory)
		{
			// A value that AnyType.EqualsDefault reports as default is sent as a null attribute,
			// and the result is built fresh from factory instead of being read back.
			var noLoad = AnyType.EqualsDefault(input);
			var inputGA = noLoad ? null : converter.ToAttribute(input);
			// The default is produced lazily, so factory runs only if the operation asks for it;
			// on the noLoad path factory also runs again for the result.
			var ga = op.PerformAttribute(inputGA, key, () => converter.ToAttribute(factory()));
			T actualResult;
			if (noLoad)
			{
				actualResult = factory();
			}
			else
			{
				// Otherwise the converter starts from input and reads whatever attribute the
				// operation returned.
				converter.Setup(() => input, true);
				actualResult = ga.Accept(converter);
			}

			return actualResult;
		}

		/// <summary>
		/// Runs childTarget's own operation against the sub-dictionary stored under key on the
		/// current Target.
		/// </summary>
		public static void PerformNested(
			this DictionaryOperation op,
			string key,
			DictionaryOperationTarget childTarget,
			bool recursive)
		{
			var subTarget = op.Target;
			var subDict = subTarget.FlexibleDictionaryForKey(key);
			// A missing sub-dictionary is created and stored first, even when childTarget is null.
			if (subDict == null)
			{
				subDict = new DictionaryAttribute();
				subTarget.SetFlexibleDictionary(key, subDict);
			}
			// Working on a clone leaves op.Target unchanged for the caller's later members, and
			// anything the clone accumulates stays on the clone.
			var see = op.CloneDictionaryOperation();
			see.Target = subDict;
			childTarget?.PerformOperation(see, recursive);
		}

		/// <summary>
		/// Round-trips a string map as a read-only dictionary attribute; the result is always a new
		/// dictionary, never inputValue itself.
		/// </summary>
		public static Dictionary<string, string> PerformDictionary(
			this DictionaryOperation op,
			Dictionary<string, string> inputValue,
			string key,
			Func<Dictionary<string, string>> getDefaultValue)
		{
			var inputDWA = DictionaryAttributes.WrapReadOnly(inputValue);

			var dw = op.PerformAttribute(inputDWA, key, () => DictionaryAttributes.WrapReadOnly(getDefaultValue())) as DictionaryAttribute;
			Dictionary<string, string> result;
			// If the result is not a DictionaryAttribute, including when it is null, the method
			// falls back to a fresh getDefaultValue() call.
			if (dw == null)
			{
				result = getDefaultValue();
			}
			else
			{
				result = new Dictionary<string, string>();
				foreach (var aKey in dw.Keys)
				{
					var aVal = dw.StringForKey(aKey);
					result[aKey] = aVal;
				}
			}
			return result;
		}

		public static Dictionary<string, T> PerformDictionary<T>(
			this DictionaryOperation op,
			Dictionary<string, T> inputValue,
			string key,
			Func<T> constructor)
			where T : DictionaryOperationTarget
		{
			// Keys already stored under key come first in the visit order.
			var dictKeys = op.Target.FlexibleDictionaryForKey(key, new DictionaryAttribute()).AllKeys();
			var inputKeys = inputValue.Keys;

			// Input-only keys are appended after the stored ones, so each key is visited once. For
			// stored a, b and input b, c, the order is a, b, c.
			var allKeys = dictKeys.ToList();
			foreach (var inputKey in inputKeys)
			{
				if (!allKeys.Contains(inputKey))
				{
					allKeys.Add(inputKey);
				}
			}

			foreach (var thekey in allKeys)
			{
				// A key found only in storage gives a null value; a load then constructs and adds
				// a new entry, while other operations skip the child but still create the
				// sub-dictionary.
				var value = inputValue.GetValueOrDefault(thekey);
				if (value == null && op.OperationType == FlexibleDictionaryOperationType.Load)
				{
					value = constructor();
					inputValue[thekey] = value;
				}
				op.PerformNested(thekey, value, true);
			}

			return inputValue;
		}
	}
}
