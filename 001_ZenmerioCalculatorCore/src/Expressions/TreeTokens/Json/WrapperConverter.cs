/*
 * A Json.NET converter that reads any IWrapper-typed value by deserializing a TokenExpression and
 * evaluating it. Writing is not supported.
 */
using Newtonsoft.Json;
using System;
using Zenmerio.Common;

using Zenmerio.Calculator.Core.Expressions.TreeTokens.Json;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens.Json
{
    public class WrapperConverter : JsonConverter
    {
        public WrapperConverter()
        {
            
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Serializing an IWrapper through this converter always throws NotSupportedException.
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType,
                                                    object existingValue, JsonSerializer serializer)
        {
             // The JSON must hold a TokenExpression, not the wrapper itself. A null token yields a
             // null wrapper.
             TokenExpression tokenExpression = serializer.Deserialize<TokenExpression>(reader);

            IWrapper ret = null;
                if (tokenExpression != null)
                {
                    // Evaluation passes null for the first two arguments and the default
                    // NumericalOutputForm.
                    ret = tokenExpression.Evaluate(null, null, default(NumericalOutputForm));
                }
            return ret;
        }

        public override bool CanConvert(Type objectType)
        {
            bool ret = typeof(IWrapper).IsAssignableFrom(objectType);
            return ret;
        }
    }
}
