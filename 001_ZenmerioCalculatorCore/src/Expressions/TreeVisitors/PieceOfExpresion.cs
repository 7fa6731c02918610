/*
 * Visitors that each walk a token tree to pull out one piece of information: numbers typed as runs
 * of digit and string text, the output form named by a conversion function, a hint about functions
 * parsed as user-defined y functions, and an indented text dump for debugging. State accumulates
 * in each visitor's own fields and is read afterwards through its result member, so reusing an
 * instance mixes in earlier walks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Resources;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    internal class GetEnteredDigitsVisitor : DefaultTreeTokenVisitor
    {
        private List<String> _Results { get; set; }
        private String _BuildingResult { get; set; }
        private void FlushBuildingResult()
        {
            // A run is kept only if it parses to a finite value or is all digits; either way it is
            // then cleared, and an empty run is ignored. Digit texts "4" and "2" give the run
            // "42".
            if (_BuildingResult.IsNonempty())
            {
                Boolean goodResult = false;
                if (_BuildingResult.TryParse().IsFinite())
                {
                    goodResult = true;
                }
                else if (_BuildingResult.ToCharArray().All(c => c.IsDigit()))
                {
                    goodResult = true;
                }
                if (goodResult)
                {
                    _Results.Add(_BuildingResult);
                }
                _BuildingResult = "";
            }
        }
        public List<String> GetResults()
        {
            // Flushing here keeps a run that reaches the end of the tree, which no later token
            // would end.
            FlushBuildingResult();
            return _Results;
        }

        public GetEnteredDigitsVisitor()
        {
            _Results = new List<String>();
            _BuildingResult = "";
        }
        public override void Visit(DigitToken visitedToken)
        {
            var text = visitedToken.DigitText;
            _BuildingResult += text;
        }
        /// <summary>
        /// Any token that reaches DefaultVisit ends the current run, so if the + in 12+3 reaches
        /// it, "12" and "3" come out separately.
        /// </summary>
        protected override void DefaultVisit(ITreeToken visitedToken)
        {
            FlushBuildingResult();
        }
        public override void Visit(StringWrapper visitedToken)
        {
            // String payloads join the same run as digits, forming one candidate number.
            var text = visitedToken.GetPayload();
            _BuildingResult += text;
        }
    }
    internal class GetOutputFormVisitor : DefaultTreeTokenVisitor
    {
        private Calculator.Core.Functions.Visiting.IWrapperFunction _Result { get; set; }

        public Calculator.Core.Functions.Visiting.IWrapperFunction GetResult()
        {
            return _Result;
        }
        public GetOutputFormVisitor()
        {
            _Result = null;
        }
        /// <summary>
        /// Siblings stop being visited once the result is the String output form.
        /// </summary>
        protected override void VisitChildren(ITreeToken visitedToken)
        {
            foreach (var c in visitedToken.GetChildren())
            {
                c.Accept(this);
                if ((object)_Result == (object)Zenmerio.Common.Maths.DisplayStrings.OutputForms.String)
                {
                    break;
                }
            }
        }
        public Calculator.Core.Functions.Visiting.IWrapperFunction LocalVisit(FunctionToken visitedToken)
        {
            var name = visitedToken.Text;
            IGetFunctionName result = null;
            // Names match by case-insensitive prefix, so "roundToFraction(" gives Fraction and
            // "toDecimal(" gives Decimal; an unmatched name gives null, as does a form that is not
            // an IWrapperFunction.
            if (name.StartsWithInvariantIgnoreCase("toFraction")
                    || name.StartsWithInvariantIgnoreCase("roundToFraction"))
            {
                result = Zenmerio.Common.Maths.DisplayStrings.OutputForms.Fraction;
            }
            else if (name.StartsWithInvariantIgnoreCase("toMixedNumber")
                    || name.StartsWithInvariantIgnoreCase("roundToMixedNumber"))
            {
                result = Zenmerio.Common.Maths.DisplayStrings.OutputForms.MixedNumber;
            }
            else if (name.StartsWithInvariantIgnoreCase("toDecimal"))
            {
                result = Zenmerio.Common.Maths.DisplayStrings.OutputForms.Decimal;
            }
            else if (name.StartsWithInvariantIgnoreCase("degToDMS"))
            {
                result = Zenmerio.Common.Maths.DisplayStrings.OutputForms.DegreesMinutesSeconds;
            }
            return result as Calculator.Core.Functions.Visiting.IWrapperFunction;
        }
        public override void Visit(VariableToken visitedToken)
        {
            // A variable assigns this unconditionally, replacing any form a function already set.
            _Result = (object)Zenmerio.Common.Maths.DisplayStrings.OutputForms.Identity as Calculator.Core.Functions.Visiting.IWrapperFunction;
        }
        public override void Visit(FunctionToken visitedToken)
        {
            // The first function that yields a form wins; an unmatched function leaves the result
            // null, so a later one can still set it.
            if (_Result == null)
            {
                _Result = LocalVisit(visitedToken);
            }
        }
    }
    internal class ParseInfoForHumansBuilderVisitor : DefaultTreeTokenVisitor
    {
        public String Info { get; set; }
        public override void Visit(FunctionToken visitedToken)
        {
            // The trailing "(" is removed and the name lowered, so "Y1(" becomes "y1".
            var name = visitedToken.Text.RemoveSuffix("(").ToLower();
            if (name.StartsWith("y") && Functions.Visiting.UserEquationFunctionLookups.GenericUserEquationFunctionNamed(name) != null)
            {
                // Only the first message is kept; for "y1" it suggests typing "y 1", built by
                // dropping the leading y.
                if (String.IsNullOrWhiteSpace(Info))
                {
                    Info = string.Format("Parser found the user-defined function {0}. You can change that by typing \"y {1}\".", name, name.Substring(1));
                }
            }
        }
    }
    internal class ToStringTreeVisitor : DefaultTreeTokenVisitor
    {
        public String Result { get; set; }
        public ToStringTreeVisitor()
        {
            Result = "";
        }
        private String TypeNameString(ITreeToken token)
        {
            String typeName = token.GetType().ToString();
            int lastPeriod = typeName.LastIndexOf(".");
            // The last period is kept and a trailing "Token" dropped, so a full name ending
            // ".TreeTextToken" yields ".TreeText".
            String endPart = typeName.Substring(lastPeriod);
            int len = endPart.Length;
            const int tokenLen = 5; // "Token".Length
            if (len > tokenLen && endPart.EndsWithInvariant("Token"))
            {
                var cut = endPart.Substring(0, len - tokenLen);
                return cut;
            }
            return endPart;
        }
        private String LineForToken(ITreeToken token, String prefix = "")
        {
            String typeName = TypeNameString(token);
            String tokenString = token.ToString();
            String result = prefix + typeName + " " + tokenString + "\n";
            AttributeCollection attributes = token.GetAttributes(false);
            if (attributes != null)
            {
                // The attribute encoding follows the newline with the same prefix and no newline
                // of its own.
                result += prefix + attributes.Encoding(EncodingAttributeHandlings.All);
            }
            return result;
        }
        private string LinePrefix { get; set; }
        protected override void DefaultVisit(ITreeToken visitedToken)
        {
            // The token's line is written at the current indent before the base DefaultVisit gets
            // the token.
            var oldPrefix = LinePrefix;
            var localResult = LineForToken(visitedToken, oldPrefix);
            Result += localResult;
            base.DefaultVisit(visitedToken);
        }
        protected override void VisitChildren(ITreeToken visitedToken)
        {
            String oldPrefix = LinePrefix;
            // Children get two more spaces and the old prefix comes back afterwards, so siblings
            // share one indent. LinePrefix starts null, which concatenation treats as empty.
            LinePrefix = oldPrefix + "  ";
            base.VisitChildren(visitedToken);
            LinePrefix = oldPrefix;
        }
    }
}
