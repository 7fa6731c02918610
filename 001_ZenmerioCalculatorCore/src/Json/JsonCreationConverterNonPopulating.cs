/*
 * Serves as the base Newtonsoft converter that reads a T from three kinds of token. A JSON null
 * gives default. An object is either a $ref resolved to an instance read earlier, or it is built
 * by the subclass's Create, registered under its $id and then passed to Setup. Any other token is
 * turned into text, wrapped as an attribute and handed to InnerConverter. Setup does nothing here,
 * and subclasses override it to fill the object after creation. Writing converts the value into a
 * JObject with the same serializer and writes that out.
 */
using Zenmerio.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;

namespace Zenmerio.Calculator.Core.Json {
    internal abstract class JsonCreationConverterNonPopulating<T> : JsonConverter {
        protected internal abstract T Create(Type objectType, JObject jObject);
        public JsonCreationConverterNonPopulating(AttributeConverter<T> innerConverter) {
            InnerConverter = innerConverter;
        }
        /// <summary>
        /// Accepts T and every type assignable to T.
        /// </summary>
        public override bool CanConvert(Type objectType) => typeof(T).IsAssignableFrom(objectType);
        public AttributeConverter<T> InnerConverter { get; set; }
        protected virtual void Setup(JsonSerializer serializer, JObject jObject, T target) { }
        public override object ReadJson(JsonReader reader, Type objectType,
                                                     object existingValue, JsonSerializer serializer) {
            // Null is checked before anything is loaded, so a JSON null returns default(T) without
            // calling Create.
            var nullValue = reader.TokenType == JsonToken.Null;
            var refs = serializer.ReferenceResolver;
            T target = default(T);
            if (nullValue) {
                target = default;
            }
            else {
                var item = JToken.Load(reader);
                if (item is JObject jObject) {
                    // A $ref that resolves to something other than a T leaves the target at
                    // default, so the object is then built through Create.
                    var refVal = jObject.GetStringValue("$ref");
                    if (!string.IsNullOrEmpty(refVal)) {
                        var resolvedReference = refs.ResolveReference(serializer, refVal);
                        if (resolvedReference is T) {
                            target = (T)resolvedReference;
                        }
                    }
                    // Reached when there was no $ref or when the $ref did not give a T.
                    if (AnyType.EqualsDefault(target)) {
                        if (reader == null) {
                            target = Activator.CreateInstance<T>(); // can't really happen
                        }
                        else {
                            try {
                                target = Create(objectType, jObject);
                                // The $id is registered before Setup runs, so a $ref met while
                                // Setup reads nested members can already resolve to this object.
                                var refId = jObject.GetStringValue("$id");
                                if (!string.IsNullOrWhiteSpace(refId)) {
                                    refs.AddReference(serializer, refId, target);
                                }
                                Setup(serializer, jObject, target);
                            }
                            catch (Exception ex) {
                                // Any failure in Create or Setup is propagated to the caller.
                                throw new JsonSerializationException("Could not read object of type " + objectType + ".", ex);
                            }
                        }
                    }
                }
                else {
                    // For a string token, ToString gives the raw text without quotes, so the JSON
                    // "1+2" becomes 1+2 before it is wrapped. Arrays and other tokens give their
                    // JSON text instead.
                    var attr = item.ToString().Wrap();
                    var inner = InnerConverter;
                    target = attr.Accept(inner);
                }
            }
            return target;
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            // The value goes through the serializer's own settings and converters to build the
            // JObject.
            var j = JObject.FromObject(value,serializer);
            j.WriteTo(writer);

        }
        /// <summary>
        /// A property written as an explicit JSON null still counts as present, because the indexer
        /// then returns a null token and not C# null.
        /// </summary>
        protected bool FieldExists(JObject jObject, string fieldName) => jObject[fieldName] != null;
        protected bool FieldsExist(JObject jObject, string fieldName1, string fieldName2) => FieldExists(jObject, fieldName1) && FieldExists(jObject, fieldName2);
    }
}
