/*
 * Builds the Newtonsoft.Json settings used to serialize calculator expressions. Each preset gets
 * its own ExpressionContractResolver around one value provider, and its converters are built from
 * that same provider, so the chosen encoding applies both to TokenExpression members and to
 * converter output. All presets, and the deserialization settings, disable reference preservation.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zenmerio.Calculator.Core.Json {
    public static class CalculatorJsonSerializerSettings {
        public const PreserveReferencesHandling CalculatorDefaultReferenceHandling = PreserveReferencesHandling.None;

        /// <summary>
        /// Created once when the class is initialised and shared by every caller.
        /// </summary>
        public static JsonSerializerSettings TypicalExpression { get; }
            = Create(ExpressionValueProviders.TypicalExpression);
        public static JsonSerializerSettings PreserveStrings { get; }
            = Create(ExpressionValueProviders.PreserveStrings);
        public static JsonSerializerSettings AllAttributes { get; }
            = Create(ExpressionValueProviders.AllAttributes);
        public static JsonSerializerSettings Wrapper { get; }
            = Create(ExpressionValueProviders.Wrapper);
        public static JsonSerializerSettings AttributeIgnoring { get; }
            = Create(ExpressionValueProviders.AttributeIgnoring);

        private static JsonSerializerSettings Create(ExpressionValueProvider provider) {
            return Create(new ExpressionContractResolver(provider));
        }

        /// <summary>
        /// The resolver's provider is read back so that converters and resolver share it.
        /// </summary>
        private static JsonSerializerSettings Create(ExpressionContractResolver resolver) {
            var ret = new JsonSerializerSettings {
                ContractResolver = resolver,
                PreserveReferencesHandling = CalculatorDefaultReferenceHandling,
                Converters = CalculatorJsonConverters.ExpressionObjectSerialization(resolver.EncodingValueProvider)
            };

            return ret;
        }

        /// <summary>
        /// Returns the same instance as PreserveStrings.
        /// </summary>
        public static JsonSerializerSettings Stats => PreserveStrings;

        private static JsonSerializerSettings _DeserializeExpressionObjects;
        /// <summary>
        /// Created on first read and reused afterwards; it has no custom contract resolver, so only
        /// the converters differ from Newtonsoft.Json defaults.
        /// </summary>
        public static JsonSerializerSettings DeserializeExpressionObjects {
            get {
                if (_DeserializeExpressionObjects == null) {
                    _DeserializeExpressionObjects = new JsonSerializerSettings {
                        PreserveReferencesHandling = CalculatorDefaultReferenceHandling,
                        Converters = CalculatorJsonConverters.ExpressionObjectDeserialization
                    };
                }
                return _DeserializeExpressionObjects;
            }
        }

    }

}
