/*
 * String-keyed store with typed setters and getters, nested dictionaries and generic attributes,
 * able to list all its keys.
 */
using System;
using System.Collections.Generic;

namespace Zenmerio.Common
{
    public interface IFlexibleDictionary
    {
        bool ContainsKey(string key);
        void SetString(string key, string value);
        void SetInteger(string key, int value);
        void SetByte(string key, byte value);
        void SetBool(string key, bool value);
        void SetFloat(string key, float value);
        void SetDouble(string key, double value);
        void SetDate(string key, DateTime value);
        void SetFlexibleDictionary(string key, IFlexibleDictionary value);
        void SetValue(string key, GenericAttribute value);
        /// <summary>
        /// Two ways to default: a fixed value, which is null unless given, or a callback that
        /// computes one.
        /// </summary>
        string StringForKey(string key, string defaultValue = null);
        string StringForKey(string key, Func<string> getDefaultValue);
        int IntForKey(string key, int defaultValue);
        bool BoolForKey(string key, bool defaultValue);
        byte ByteForKey(string key, byte defaultValue);
        /// <summary>
        /// The float and double getters default to NaN, so test the result with float.IsNaN or
        /// double.IsNaN; NaN never equals itself, so comparing with == NaN is always false.
        /// </summary>
        float FloatForKey(string key, float defaultValue = float.NaN);
        double DoubleForKey(string key, double defaultValue = double.NaN);
        DateTime DateTimeForKey(string key, DateTime defaultValue);
        IFlexibleDictionary FlexibleDictionaryForKey(string key, IFlexibleDictionary defaultValue);
        /// <summary>
        /// Failure here is handled through a callback rather than a default value.
        /// </summary>
        GenericAttribute ValueForKey(string key, Func<GenericAttribute> onFailure);
        IEnumerable<string> AllKeys();
    }
}
