/*
 * Extension helpers on IWrapper for token conversion, display strings, decoding, cloning, number
 * parsing and tree inspection. ToTokenExpression passes each wrapper through its output form
 * before laying it out. FromWrapperTokenExpression and Decode go back from tokens to a wrapper,
 * and RoundTripTest checks that both directions agree. Number parsing picks a BigInteger, double,
 * complex or significant-figure wrapper by looking at the characters in the text. Matrix roundoff,
 * derivatives and the quick-display check are each done by dispatching a visitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;
using MathNet.Numerics.LinearAlgebra.Complex;
using System.Numerics;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    static class IWrapperAdditions
    {


        // Additions for ListWrapper stuff that requires visitors to be defined.
        public static IWrapper ApplyMatrixRounding(this IWrapper wrapper, IGetWindowModel window)
        {
            IWrapper rVal = wrapper;
            // Rounding applies only when the wrapper is non-null, is a complex matrix, and the
            // window's matrix settings enable roundoff; otherwise the input is returned unchanged.
            if (wrapper != null && wrapper.IsComplexMatrix() && window.GetMatrixSettingsViaWM().MatrixRoundoff)
            {
                MatrixRoundoffVisitor visitor = WrapperVisitors.MatrixRoundoff();
                rVal = wrapper.Accept(visitor);
            }
            return rVal;
        }


        public static TokenExpression ToTokenExpression(this IWrapper w, OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe =OperatorPrecedence.None, IGetFunctionName outputFormOverride = null)
        {
            // An explicit override beats the wrapper's own output form, and when neither is set
            // the Identity form is used. The form's F1 is applied to the wrapper, and the wrapper
            // it returns is what gets laid out.
            IGetFunctionName form = outputFormOverride ?? w.OutputForm;
            IWrapperFunction wF = (form ?? OutputForms.Identity) as IWrapperFunction;
            TokenExpression rVal = wF.F1(null, w).ToTokenExpressionImplementation(wrapIfOperatorPrecedenceIsLessThanMe);
            if (AnyType.ReturningNullCheck(rVal))
            {
                rVal.OutputForm = form;
            }
            return rVal;
        }


        /// <summary>
        /// Checks x before y, so when both are errors the error in x is returned; null means
        /// neither is an error.
        /// </summary>
        public static IWrapper FirstError(IWrapper x, IWrapper y)
        {
            if (x.IsError())
            {
                return x;
            }
            else if (y.IsError())
            {
                return y;
            }
            return null;
        }

        /// <summary>
        /// The backup is built without attributes and then takes the attributes of x; a null backup
        /// stays null.
        /// </summary>
        public static IWrapper GetEvaluationBackup(this IWrapper x)
        {
            IWrapper rVal = x.GetEvaluationBackupWithoutAttributes();
            rVal?.CloneAttributes(x);
            return rVal;
        }


        public static IWrapper FirstError(this IWrapper x, IWrapper y, IWrapper z)
        {
            if (x.IsError())
            {
                return x;
            }
            else if (y.IsError())
            {
                return y;
            }
            else if (z.IsError())
            {
                return z;
            }
            return null;
        }


        public static string GetMathName(this IWrapper wrapper)
        {
            return wrapper.GetWrapperType().GetName();
        }


        /// <summary>
        /// With no restriction given, only finite values count, so NaN or infinity gives false. A
        /// wrapper whose DoubleQPayload is not a double also gives false. A caller can pass, for
        /// example, d =&gt; d &gt; 0.
        /// </summary>
        public static bool IsDouble(this IWrapper wrapper, Predicate<double> restriction = null)
        {
            bool rVal = false;
            if (restriction == null)
            {
                restriction = x => x.IsFinite();
            }
            if (wrapper.DoubleQPayload is double d)
            {
                rVal = restriction(d);
            }
            return rVal;
        }



        /// <summary>
        /// Same rule as IsDouble: by default the complex value must be finite, and a wrapper with
        /// no complex payload gives false.
        /// </summary>
        public static bool IsComplex(this IWrapper token, Predicate<Complex> restriction = null)
        {
            bool rVal = false;
            if (token.ComplexQPayload is Complex c)
            {
                if (restriction == null)
                {
                    restriction = z => z.IsFinite();
                }
                rVal = restriction(c);
            }
            return rVal;
        }



        /// <summary>
        /// Forces decimal output with the given number of places.
        /// </summary>
        public static string GetDisplayString(this IWrapper wrapper, int decimalPlaces)
        {
            DecimalDisplayOptions options = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(decimalPlaces);
            return wrapper.GetDisplayString(options);
        }

        /// <summary>
        /// An attribute display string, such as one set by CloneWithNewName, takes priority, and in
        /// that case the decimal options are not used.
        /// </summary>
        public static string GetDisplayString(this IWrapper wrapper, DecimalDisplayOptions options)
        {
            string rVal = wrapper.AttributeDisplayString;
            if (rVal == null)
            {
                rVal = wrapper.GetDisplayStringWithoutAttributes(options);
            }
            return rVal;
        }


        /// <summary>
        /// The new name becomes the clone's attribute display string, which GetDisplayString
        /// returns ahead of the formatted value.
        /// </summary>
        public static IWrapper CloneWithNewName(this IWrapper wrapper, string newName)
        {
            IWrapper rVal = wrapper.CloneIWrapper();
            rVal.AttributeDisplayString = newName;
            return rVal;
        }


        /// <summary>
        /// A wrapper displayed as x+1 yields a clone displayed as (x+1).
        /// </summary>
        public static IWrapper CloneWithParens(this IWrapper wrapper)
        {
            string name = wrapper.GetDisplayString();
            string newName = "(" + name + ")";
            return wrapper.CloneWithNewName(newName);
        }


        /// <summary>
        /// Tests two paths, rebuilding from the token expression directly and rebuilding from its
        /// decoded encoding, and both must be MathEquals to the original under Equivalence.
        /// Wrappers whose ShouldRoundTrip is false pass without being tested.
        /// </summary>
        public static bool RoundTripTest(this IWrapper wrapper, bool breakAtFailure)
        {
            bool rVal = true;
            if (wrapper.ShouldRoundTrip())
            {
                TokenExpression testTE = wrapper.ToTokenExpression();
                TokenExpression roundTripTE = TokenExpression.Decode(testTE.Encoding);
                IWrapper roundTripFromTE = testTE.FromWrapperTokenExpression();
                IWrapper roundTripFromDecode = roundTripTE.FromWrapperTokenExpression();
                WrapperEqualityComparer comp = WrapperEqualityComparers.Equivalence;
                rVal = wrapper.MathEquals(roundTripFromTE, comp);
                rVal &= wrapper.MathEquals(roundTripFromDecode, comp);
            }
            return rVal;
        }


        /// <summary>
        /// A null expression gives null. A single token that is already a wrapper is returned
        /// without evaluation.
        /// </summary>
        public static IWrapper FromWrapperTokenExpression(this TokenExpression te)
        {
            IWrapper rVal = null;
            if (te != null)
            {
                if (te.Count == 1 && te[0] is IWrapper t)
                {
                    rVal = t;
                }
                if (rVal == null)
                {

                    // Any other expression is evaluated in a context built without a window or
                    // store, with lex failures ignored and numbers built by the deserialization
                    // strategy. Attributes on the expression are then deep-copied onto the result.
                    EvaluationContext context = EvaluationContexts.NullNull(null, null);
                    context.LexHandling = StringLexFailureHandlings.Ignore;
                    context.NumberStrategy = NumericalWrapperStrategies.Deserialization;
                    rVal = te.GentleEvaluate(context);
                    AttributeCollection attCol = te.GetAttributes(false);
                    if (attCol != null)
                    {
                        rVal.GetAttributes(true).DeepCopyIvarsFrom(attCol, true);
                    }
                }
            }
            return rVal;
        }

        public static IWrapper Decode(string str)
        {
            return TokenExpression.Decode(str).FromWrapperTokenExpression();
        }


        /// <summary>
        /// Reuses recycleMe when it is non-null and can become a clone of cloneMe; otherwise,
        /// including when recycleMe is null, a fresh clone is returned.
        /// </summary>
        public static IWrapper CreateOrBecomeClone(this IWrapper recycleMe, IWrapper cloneMe)
        {
            bool becameClone = false;
            if (recycleMe != null)
            {
                becameClone = recycleMe.BecomeClone(cloneMe);
            }
            if (!becameClone)
            {
                recycleMe = cloneMe.CloneIWrapper();
            }
            return recycleMe;
        }

        /// <summary>
        /// Text counts as real only when it contains no 'i'.
        /// </summary>
        public static bool CanParseReal(string text)
        {
            return text.IndexOf('i') == -1;
        }

        /// <summary>
        /// For "-123", the trimmed text without the sign is all digits, so the original text
        /// including its sign is parsed as a BigInteger. Empty or whitespace text also passes the
        /// all-digits check, because All is true on no characters, but TryParse then fails and the
        /// text falls through to ParseRealOrComplex.
        /// </summary>
        public static TreeTokens.Wrapper ParseRealComplexOrBigInt(this string text)
        {
            string trimmed = text.Trim().RemovePrefix("-", false);
            char[] chars = trimmed.ToCharArray();
            if (chars.All(x => x >= '0' && x <= '9'))
            {
                if (BigInteger.TryParse(text, out BigInteger bigIntOutput))
                {
                    return Zenmerio.Calculator.Core.Expressions.TreeTokens.Wrappers.BigInteger(bigIntOutput);
                }
            }
            return ParseRealOrComplex(text);
        }


        public static TreeTokens.Wrapper ParseRealOrComplex(this string text)
        {
            TreeTokens.Wrapper rVal;
            // No reason to do a complex pass if there isn't an imaginary unit.  Much faster without.
            if (text.IndexOf('_') == -1)
            {
                if (text.IndexOf('i') == -1)
                {
                    rVal = Wrappers.Double(DoubleAdditions.TryParse(text));
                }
                else
                {
                    rVal = new TreeTokens.ComplexWrapper(ComplexAdditions.TryParse(text));
                }
            }
            else
            {
                SigFigDouble s = SigFigDoubleAdditions.TryParse(text);
                if (s == null)
                {
                    rVal = new ErrorWrapper("Failed to parse " + text);
                }
                else
                {
                    rVal = new SigFigDoubleWrapper(s);
                }
            }
            return rVal;
        }


        public static bool CanGetDisplayStringQuickly(this IWrapper wrapper)
        {
            CanGetDisplayStringQuicklyWrapperVisitor visitor = WrapperVisitors.CanGetDisplayStringQuickly();
            bool rVal = wrapper.Accept(visitor);
            return rVal;
        }


        /// <summary>
        /// True when either the double payload or the BigInteger payload equals zero.
        /// </summary>
        public static bool IsIdenticallyZero(this IWrapper wrapper)
        {
            if (wrapper.DoublePayload == 0)
            {
                return true;
            }
            if (wrapper.BigIntegerPayload == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Differentiates with respect to the named variable; with simplify set, the result goes
        /// through the three-pass Simplify.
        /// </summary>
        public static IWrapper Derivative(this IWrapper input, string wrtVariableName, bool simplify)
        {
            DerivativeVisitor visitor = new DerivativeVisitor(wrtVariableName);
            IWrapper rVal = input.Accept(visitor);
            if (!simplify)
            {
                return rVal;
            }
            return rVal.Simplify();
        }



        /// <summary>
        /// Only three families exist: functions, variables, and everything else as constants.
        /// StandardSortOrder uses the enum's integer values, so sorting follows the enum's declared
        /// order.
        /// </summary>
        public static WrapperSortOrder EvaluationFamily(this IWrapper input)
        {
            if (input is FunctionWrapper)
            {
                return WrapperSortOrder.Function;
            }
            if (input is VariableWrapper)
            {
                return WrapperSortOrder.Variable;
            }
            return WrapperSortOrder.Constant;
        }


        public static int StandardSortOrder(this IWrapper input)
        {
            return (int)input.EvaluationFamily();
        }

        /// <summary>
        /// Function nodes show only their parser name, because their arguments appear as children
        /// in the tree; other wrappers show their full display string.
        /// </summary>
        public static string ToLocalWrapperShortString(this IWrapper input)
        {
            if (input is FunctionWrapper f)
            {
                return f.GetPayloadFunction().GetParserName();
            }
            return input.GetDisplayString();
        }

        /// <summary>
        /// Only function wrappers report children, so lists and every other wrapper are leaves in
        /// the string tree.
        /// </summary>
        public static IEnumerable<IWrapper> GetWrapperChildren(this IWrapper input)
        {
            if (input is FunctionWrapper f)
            {
                return f.GetPayloadArguments();
            }
            return Enumerable.Empty<IWrapper>();
        }


        public static string ToWrapperStringTree(this IWrapper input)
        {
            return input.ToStringTreeGeneric<IWrapper, IWrapper>(w => w.ToLocalWrapperShortString(), w => w.GetWrapperChildren());
        }

    }
}
