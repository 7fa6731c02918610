/*
 * Extends the non-populating creation converter so that, once Create has built the object, the
 * serializer fills its members from the same JSON.
 */
using Zenmerio.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Zenmerio.Calculator.Core.Json {
    internal abstract class JsonCreationConverter<T> : JsonCreationConverterNonPopulating<T> where T : new() {
        public JsonCreationConverter(AttributeConverter<T> inner) : base(inner) { }
        protected override void Setup(JsonSerializer serializer, JObject jObject, T target) {
            // Populate gets a fresh reader over the whole JObject, so every matching property is
            // applied to the target.
            serializer.Populate(jObject.CreateReader(), target);
        }
    }
}
