/*
 * Converts a UserEquation to and from attributes. Reading does not build a new equation: it fills
 * ConvertingEquation, which must be set by Setup or by an earlier ToAttribute before any Visit is
 * called. A string attribute replaces only the expression. A dictionary first reads its Expression
 * entry the same way and then sets IsOn (default true), the width multiplier (default 1) and the
 * display-string override. ToAttribute also stores the equation it is given as ConvertingEquation.
 */
using System;
using System.Runtime.CompilerServices;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Zenmerio.Calculator.Core.Json.ExpressionAttributeConverters;

namespace Zenmerio.Calculator.Core.Json {
    /// <summary>
    /// Writes a plain string when the equation is on with default width, and a dictionary only when
    /// extra state must survive.
    /// </summary>
    internal class UserEquationAttributeConverter : AttributeConverter<UserEquation> {
        public const string ExpressionKey = "Expression";
        public const string IsOnKey = "IsOn";
        public const string GraphDrawingWidthMultiplierKey = "GraphDrawingWidthMultiplier";
        public const string ExpressionDisplayStringOverrideKey = "ExpressionDisplayStringOverride";
        /// <summary>
        /// This target is shared by every call on this instance, so two conversions running at once
        /// would overwrite each other's target.
        /// </summary>
        public UserEquation ConvertingEquation { get; set; }
        public override void Setup(Func<UserEquation> makeTarget, bool force) {
            // Without force, an existing target is kept. For example, a second Setup(make, false)
            // reuses the first equation and does not call make.
            if (force || ConvertingEquation == null) {
                ConvertingEquation = makeTarget();
            }
        }
        /// <summary>
        /// The comparison is exact: a multiplier of 1f is left out and 1.5f is written.
        /// </summary>
        private bool ShouldSerializeDrawingWidth(UserEquation e) => e.GraphDrawingWidthMultiplier != 1f;
        /// <summary>
        /// IsOn is written only when it is false, because true is the default that BoolForKey uses
        /// when the key is missing.
        /// </summary>
        private bool ShouldSerializeIsOn(UserEquation e) => !e.IsOn;
        /// <summary>
        /// The dictionary form is used when IsOn or the width differs from its default.
        /// </summary>
        private bool NeedToUseDictionary(UserEquation e) {
            return ShouldSerializeIsOn(e) || ShouldSerializeDrawingWidth(e);
        }
        public override UserEquation Visit(StringAttribute attribute) {
            var expression = ExpressionAttributeConverters.TokenExpression.FromAttribute(attribute);
            var e = ConvertingEquation;
            // The existing Expression object is overwritten in place, so references to the
            // equation's expression stay valid.
            e.Expression.BecomeClone(expression, true, true);
            return e;
        }
        public override UserEquation Visit(DictionaryAttribute attribute) {
            // The Expression entry is dispatched back through this converter, which updates
            // ConvertingEquation's expression. The return value is not needed because it is the
            // same object.
            attribute[ExpressionKey].Accept(this);
            var equation = ConvertingEquation;
            equation.IsOn = attribute.BoolForKey(IsOnKey, true);
            equation.GraphDrawingWidthMultiplier = attribute.FloatForKey(GraphDrawingWidthMultiplierKey, 1f);
            // ToAttribute never writes this key.
            equation.Expression.AttributeDisplayString = attribute.StringForKey(ExpressionDisplayStringOverrideKey);
            return equation;
        }

        StringAttribute ToStringAttribute(UserEquation e) {
            // An empty equation is written as an empty string instead of going through the
            // expression converter.
            return e.IsEmpty ? new StringAttribute("", false) : UserExpression().ToStringAttribute(e);
        }
        public override GenericAttribute ToAttribute(UserEquation e) {
            // This has to be set before the branch, because reading back through this instance
            // uses ConvertingEquation as its target.
            ConvertingEquation = e;
            if (NeedToUseDictionary(e)) {
                DictionaryAttribute result = new DictionaryAttribute();
                var expression = ToStringAttribute(e);
                result[ExpressionKey] = expression;
                if (ShouldSerializeIsOn(e)) {
                    result.SetBool(IsOnKey, e.IsOn);
                }
                if (ShouldSerializeDrawingWidth(e)) {
                    // The value is written as a double and read back with FloatForKey, so 2f is
                    // written as 2 and read back as 2f.
                    result.SetDouble(GraphDrawingWidthMultiplierKey, e.GraphDrawingWidthMultiplier);
                }
                return result;
            }
            else {
                // An equation that is on with a width of 1 is written as a bare string, which
                // Visit(StringAttribute) reads back.
                return ToStringAttribute(e);
            }
        }
    }
}
