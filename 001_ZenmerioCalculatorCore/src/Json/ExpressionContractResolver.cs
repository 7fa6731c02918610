/*
 * Contract resolver for Newtonsoft.Json that routes a TokenExpression's Encoding and
 * EncodingForSerialization members through the value provider passed in, and leaves every other
 * member to the default resolver.
 */
using System.Reflection;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zenmerio.Calculator.Core.Json {
    internal class ExpressionContractResolver : DefaultContractResolver {
        public ExpressionContractResolver(ExpressionValueProvider encodingProvider) {
            EncodingValueProvider = encodingProvider;
        }
        /// <summary>
        /// CalculatorJsonSerializerSettings builds its converters from this same provider.
        /// </summary>
        public ExpressionValueProvider EncodingValueProvider { get; set; }

        #region Overrides

        protected override IValueProvider CreateMemberValueProvider(MemberInfo member) {
            IValueProvider provider = null;
            // DeclaringType must be exactly TokenExpression, so an override of these members
            // declared in a derived type gets the default provider.
            if (member.DeclaringType == typeof(TokenExpression)) {
                switch (member.Name) {
                case nameof(TokenExpression.Encoding):
                case nameof(TokenExpression.EncodingForSerialization):
                    provider = EncodingValueProvider;
                    break;
                }
            }
            if (provider == null) {
                provider = base.CreateMemberValueProvider(member);
            }

            return provider;
        }

        #endregion

        /// <summary>
        /// Forwards reads and writes unchanged to the inner provider.
        /// </summary>
        internal class WrappingValueProvider : IValueProvider {
            private IValueProvider InnerProvider { get; set; }

            public WrappingValueProvider(IValueProvider inner) {
                InnerProvider = inner;
            }

            #region IValueProvider

            public void SetValue(object target, object value) {
                InnerProvider.SetValue(target, value);
            }

            public object GetValue(object target) {
                return InnerProvider.GetValue(target);
            }

            #endregion
        }

    }

}
