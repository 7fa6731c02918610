/*
 * Serves as the base for converters that write a T as a plain string-to-object dictionary built by
 * ConvertToDictionary. ConvertFromDictionary gives the reverse mapping, while reading JSON still
 * goes through the inherited Create path.
 */
using Zenmerio.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Json {
    internal abstract class TwoWayJsonConverterNonPopulating<T> : JsonCreationConverterNonPopulating<T> {
        public TwoWayJsonConverterNonPopulating(AttributeConverter<T> inner) : base(inner) { }
        public abstract T ConvertFromDictionary(Dictionary<string, object> dict);
        public abstract Dictionary<string, object> ConvertToDictionary(T t);
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var typedValue = AnyType.Cast<object, T>(value);
            // Subclasses decide which keys are written. The history-entry converter, for example,
            // writes only the current key names.
            var dict = ConvertToDictionary(typedValue);
            writer.WriteDictionary(dict, serializer);
        } 
    }
}
