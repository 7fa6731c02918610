/*
 * Two operations apply the same field-by-field calls to a flexible dictionary in opposite
 * directions. Load reads each key back, falling back to a default when the key is absent. Save
 * writes each value and can remove keys whose value equals its default. Every Perform method takes
 * the current value, its key and its default: Load returns what it read, while Save returns its
 * input unchanged. Lists are stored with one key per index, named by a memberKey function, and
 * each entry passes through the attribute path by way of encode and decode delegates.
 */
using System;
using System.Collections.Generic;

namespace Zenmerio.Common.UserData.KeyValueOps
{
    public class Load : DictionaryOperation
    {
        public Load(IFlexibleDictionary target) : base(target) { }

        public override DictionaryOperation CloneDictionaryOperation()
        {
            return new Load(this);
        }

        public Load(Load cloneMe) : base(cloneMe)
        {

        }

        public override FlexibleDictionaryOperationType OperationType
        {
            get
            {
                return FlexibleDictionaryOperationType.Load;
            }
        }

        /// <summary>
        /// Only indexes below loadDepth whose key is present are loaded; all others keep what the
        /// list had. Before loading index i, the list is padded with decoded defaults up to i, and
        /// the loaded entry then replaces or fills position i. Example: an empty list, loadDepth 3,
        /// keys present for 0 and 2. Index 0 is loaded, index 1 is skipped, and index 2 first pads
        /// index 1 with a default, giving three entries.
        /// </summary>
        public override List<T> PerformList<T>(List<T> inputValue, Func<T, GenericAttribute> encodeEntry, Func<GenericAttribute, int, T> decodeEntry, Func<int, string> memberKey, int loadDepth, Predicate<GenericAttribute> discard)
        {
            if (inputValue == null)
            {
                inputValue = new List<T>();
            }

            var target = Target;

            // Builds the stored form of the default entry for an index; this is the fallback when
            // the key lookup finds nothing.
            Func<int, GenericAttribute> encodeDefault = (n) =>
            {
                var defaultValue = decodeEntry(null, n);
                var returnMe = encodeEntry(defaultValue);
                return returnMe;
            };

            for (var i = 0; i < loadDepth; i++)
            {
                var entryKey = memberKey(i);
                if (target.ContainsKey(entryKey))
                {
                    // Have entries for even if it's not on the list yet
                    while (inputValue.Count < i)
                    {
                        inputValue.Add(decodeEntry(null, inputValue.Count));
                    }

                    // When i equals the list's count there is no entry yet, and the supplied
                    // factory decodes a default entry for that index.
                    var entry = inputValue.SafeEntry(i, (j) => decodeEntry(null, j));

                    var entryEncoded = encodeEntry(entry);
                    var entryEncodedAfterLoad = PerformAttribute(entryEncoded, entryKey, () => encodeDefault(i));


                    // 1. Probably was discarded. Will encode as null. When set, will remove the key.
                    // 2. Null before and remained. Will encode as null and then be ignored.
                    var entryDecoded = decodeEntry.InvokeNullChecking(entryEncodedAfterLoad, i);
                    // A null decode leaves position i as it was. A non-null one replaces it, or
                    // appends when i equals the count.
                    if (entryDecoded != null)
                    {
                        if (inputValue.Count > i)
                        {
                            inputValue.RemoveAt(i);
                        }
                        inputValue.Insert(i, entryDecoded);
                    }
                }
            }

            return inputValue;
        }

        /// <summary>
        /// Like every scalar load here, inputValue is ignored: the result is the stored value or
        /// the fallback from the default.
        /// </summary>
        public override string PerformString(string inputValue, string key, Func<string> getDefaultValue)
        {
            return Target.StringForKey(key, getDefaultValue);
        }
        /// <summary>
        /// A wrapped string read back from saved text comes in the single-quote escaping it was
        /// written in (JsonConverters.SingleQuotedWrappedString) and is unescaped; one still held
        /// as a SingleQuoteSerializingStringAttribute is the text itself.
        /// </summary>
        public override string PerformWrappedString(string inputValue, string key, Func<string> getDefaultValue)
        {
            var value = Target.ValueForKey(key, () => null);
            var text = value?.PayloadString();
            if (text == null)
            {
                return getDefaultValue();
            }
            return value is SingleQuoteSerializingStringAttribute ? text : CustomEscapings.SingleQuotesOnly.Unescape(text);
        }
        public override int PerformInt(int inputValue, string key, int defaultValue)
        {
            return Target.IntForKey(key, defaultValue);
        }
        public override byte PerformByte(byte inputValue, string key, byte defaultValue)
        {
            return Target.ByteForKey(key, defaultValue);
        }
        public override bool PerformBool(bool inputValue, string key, bool defaultValue)
        {
            return Target.BoolForKey(key, defaultValue);
        }
        public override float PerformFloat(float inputValue, string key, float defaultValue)
        {
            return Target.FloatForKey(key, defaultValue);
        }
        public override double PerformDouble(double inputValue, string key, double defaultValue)
        {
            return Target.DoubleForKey(key, defaultValue);
        }
        public override DateTime PerformDateTime(DateTime inputValue, string key, DateTime defaultValue)
        {
            return Target.DateTimeForKey(key, defaultValue);
        }

        /// <summary>
        /// Returns the stored attribute or the default factory's result; PerformList calls this
        /// once per entry.
        /// </summary>
        public override GenericAttribute PerformAttribute(GenericAttribute inputValue, string key, Func<GenericAttribute> getDefaultValue)
        {
            return Target.ValueForKey(key, getDefaultValue);
        }
        public override bool IsLoad()
        {
            return true;
        }
    }

    public class Save : DictionaryOperation
    {
        public override FlexibleDictionaryOperationType OperationType
        {
            get
            {
                return FlexibleDictionaryOperationType.Save;
            }
        }
        /// <summary>
        /// When true, values equal to their default are removed from the dictionary instead of
        /// written. The int, bool, float, double, DateTime and string methods check this flag; byte
        /// and attribute writes do not.
        /// </summary>
        public bool DiscardDefaultValues { get; set; } = false;
        public Save(IFlexibleDictionary table, bool discardDefaultValues) : base(table)
        {
            DiscardDefaultValues = discardDefaultValues;
        }

        public Save(Save cloneMe) : base(cloneMe)
        {
            this.DiscardDefaultValues = cloneMe.DiscardDefaultValues;
        }

        public override DictionaryOperation CloneDictionaryOperation()
        {
            return new Save(this);
        }

        /// <summary>
        /// Writes entry i under memberKey(i), storing null for entries the discard predicate
        /// rejects. It then nullifies keys from the list's count up to checkDepth, so a shorter
        /// list leaves no stale entries. Example: 2 entries and checkDepth 5 write keys 0 and 1 and
        /// nullify keys 2, 3 and 4. A null list writes nothing, still nullifies up to checkDepth,
        /// and is returned as null.
        /// </summary>
        public override List<T> PerformList<T>(List<T> inputValue, Func<T, GenericAttribute> encode, Func<GenericAttribute, int, T> decode, Func<int, string> memberKey, int checkDepth, Predicate<GenericAttribute> discard = null)
        {
            
            var index = 0;
            foreach (var entry in inputValue ?? new List<T>())
            {
                var entryEncoded = encode(entry);
                if (discard != null && discard(entryEncoded))
                {
                    entryEncoded = null;
                }
                var key = memberKey(index);
                Func<GenericAttribute> getDefaultValue = null;
                PerformAttribute(entryEncoded, key, getDefaultValue);
                index++;
            }
            for (; index < checkDepth; index++)
            {
                Target.NullifyIfPresent(memberKey(index));
            }
            return inputValue;
        }
        /// <summary>
        /// A string is discarded only when it is null or empty and also equals the default. A
        /// non-empty value equal to the default is still written.
        /// </summary>
        public override string PerformString(string inputValue, string key, Func<string> defaultValue)
        {
            var target = Target;
            if (DiscardDefaultValues && string.IsNullOrEmpty(inputValue) && inputValue == defaultValue())
            {
                target.NullifyIfPresent(key);
            }
            else
            {
                target.SetString(key, inputValue);
            }
            return inputValue;
        }
        /// <summary>
        /// Writes the text wrapped in a SingleQuoteSerializingStringAttribute, the form that
        /// Load.PerformWrappedString returns without unescaping.
        /// </summary>
        public override string PerformWrappedString(string inputValue, string key, Func<string> getDefaultValue)
        {
            var target = Target;
            if (DiscardDefaultValues && inputValue.IsNullOrEmpty() && inputValue == getDefaultValue())
            {
                target.NullifyIfPresent(key);
            }
            else
            {
                var encodableValue = new SingleQuoteSerializingStringAttribute(inputValue, false);
                target.SetValue(key, encodableValue);
            }
            return inputValue;
        }
        public override int PerformInt(int inputValue, string key, int defaultValue)
        {
            var target = Target;
            if (inputValue == defaultValue && DiscardDefaultValues)
            {
                target.NullifyIfPresent(key);
            }
            else
            {
                target.SetInteger(key, inputValue);
            }
            return inputValue;
        }
        /// <summary>
        /// Written whatever DiscardDefaultValues says.
        /// </summary>
        public override byte PerformByte(byte inputValue, string key, byte defaultValue)
        {
            Target.SetByte(key, inputValue);
            return inputValue;
        }
        public override bool PerformBool(bool inputValue, string key, bool defaultValue)
        {
            var target = Target;

            if (inputValue == defaultValue && DiscardDefaultValues)
            {
                target.NullifyIfPresent(key);
            }
            else
            {
                target.SetBool(key, inputValue);
            }
            return inputValue;
        }
        /// <summary>
        /// Floats are stored through SetDouble, widened to double.
        /// </summary>
        public override float PerformFloat(float inputValue, string key, float defaultValue)
        {
            var target = Target;
            if (DiscardDefaultValues && inputValue == defaultValue)
            {
                target.NullifyIfPresent(key);
            }
            else
            {
                target.SetDouble(key, inputValue);
            }
            return inputValue;
        }
        public override double PerformDouble(double inputValue, string key, double defaultValue)
        {
            var target = Target;
            if (DiscardDefaultValues && inputValue == defaultValue)
            {
                target.NullifyIfPresent(key);
            }
            else
            {
                target.SetDouble(key, inputValue);
            }
            return inputValue;
        }
        public override DateTime PerformDateTime(DateTime inputValue, string key, DateTime defaultValue)
        {
            var target = Target;
            if (DiscardDefaultValues && inputValue == defaultValue)
            {
                target.NullifyIfPresent(key);
            }
            else
            {
                target.SetDate(key, inputValue);
            }
            return inputValue;
        }

        /// <summary>
        /// Writes inputValue as given, including null, and ignores the default.
        /// </summary>
        public override GenericAttribute PerformAttribute(GenericAttribute inputValue, string key, Func<GenericAttribute> getDefaultValue)
        {
            Target.SetValue(key, inputValue);
            return inputValue;
        }

        public override bool IsSave()
        {
            return true;
        }
    }
}
