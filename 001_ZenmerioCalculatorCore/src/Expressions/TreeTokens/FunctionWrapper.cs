/*
 * Represents an unevaluated function call, meaning a function together with its argument list, as
 * a node in the expression tree, and turns it back into tokens, display text or an encoding
 * string. The token layout depends on the function. If it implements IInfixOperatorFormat, its
 * operands are joined around the operator name. If it implements IPrefixOperatorFormat, the
 * operator token comes before the first argument. Otherwise it is written as call syntax, a head
 * token "name(" followed by comma-separated arguments and a close paren. Equality compares the
 * functions with EqualsWrapperFunction and then the argument lists. The many Accept overloads give
 * pair visitors typed dispatch against every leaf wrapper type.
 */
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class FunctionWrapper : Wrapper<UnevaluatedFunction>
    {

        /// <summary>
        /// Delegates to the wrapped function and passes it the argument list supplied by the
        /// caller, not this node's own arguments.
        /// </summary>
        public IWrapper PartialDerivative(int argIndex, ListWrapper wrappedArgs)
        {
            return GetPayload().Function.PartialDerivative(argIndex, wrappedArgs);
        }


        public FunctionWrapper(UnevaluatedFunction function) : base(function)
        {
        }

        public override FunctionWrapper ToFunctionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return this;
        }

        /// <summary>
        /// Convenience constructor that packs the function and arguments into an
        /// UnevaluatedFunction before handing it to the base class.
        /// </summary>
        public FunctionWrapper(IWrapperFunction function, ListWrapper arguments) : this(new UnevaluatedFunction(function, arguments))
        {
        }

        public override string DisplayStringWithoutAttributes => this.ToTokenExpression().GetDisplayString();

        public override ListWrapper GetContentListWrapper()
        {
            // The null-conditional operator yields null when there is no payload, instead of
            // throwing.
            return GetPayload()?.Arguments;
        }

        /// <summary>
        /// Encodes as the parser name followed by the comma-separated argument encodings in parens,
        /// each encoded with the same attribute handling; a call with no arguments is its bare name.
        /// </summary>
        public override string GetLocalEncodingAfterSimplificationWithoutAttributes(EncodingAttributeHandling handling)
        {
            UnevaluatedFunction f = GetPayload();
            string args = f.Arguments.ToCommaSeparatedList(w => w.TokenEncoding(handling), ", ");
            return f.Function.GetParserName() + (f.Arguments.Count() == 0 ? "" : "(" + args + ")");
        }

        /// <summary>
        /// Supplies the open paren that is glued onto the head token; a call with no arguments gets
        /// no paren, so it renders as its bare name.
        /// </summary>
        private string ParenIfNeeded()
        {
            if (GetPayload().Arguments.Count() == 0)
            {
                return "";
            }
            return "(";
        }


        /// <summary>
        /// Builds one function token, so a one-argument call to a function whose parser name is sin
        /// starts with the single token "sin(" and not separate name and paren tokens.
        /// </summary>
        public ITreeToken Head()
        {
            return CalculatorTokens.CreateFunctionToken(GetPayload().Function.GetParserName() + ParenIfNeeded());
        }


        /// <summary>
        /// The parameter is the caller's precedence threshold: this node wraps itself in parens
        /// only when its own precedence is lower than that value.
        /// </summary>
        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            IWrapperFunction func = this.GetPayloadFunction();
            TokenExpression rVal;
            IInfixOperatorFormat i = func as IInfixOperatorFormat;
            IPrefixOperatorFormat p = func as IPrefixOperatorFormat;
            // A function that implements neither operator format uses ordinary call syntax; if it
            // implements both, the infix branch below wins.
            if (i == null && p == null)
            {
                rVal = ToTokenExpressionImplementationAsFunction();
            }
            else if (i != null)
            {
                ListWrapper Arg = this.GetPayloadArguments();
                List<TokenExpression> tokenExpressions = new List<TokenExpression>();
                bool first = true;
                foreach(IWrapper w in Arg)
                {
                    // Each operand gets its own threshold, chosen by the operator name and by
                    // whether it is the first (left) operand, so left and later operands can be
                    // parenthesized differently.
                    OperatorPrecedence arrToBeWrapped = OperatorPrecedences.InfixArgument(i.GetOperatorName(), first);
                    TokenExpression parsedArg = w.ToTokenExpression(arrToBeWrapped);
                    tokenExpressions.Add(parsedArg);
                    first = false;
                }
                TokenExpression[] tokenLists = tokenExpressions.ToArray();
                string operatorName = i.GetOperatorName();
                List<ITreeToken> argList = TokenLists.OperatorEnumerable(operatorName, tokenLists).ToList();
                // The comparison is strict: an operator whose precedence equals the caller's
                // threshold is not wrapped.
                if (OperatorPrecedences.InfixSelf(operatorName) < wrapIfOperatorPrecedenceIsLessThanMe)
                {
                    TokenLists.WrapInParens(argList);
                }
                rVal = TokenExpressions.FromTokensEnumerable(argList);
            }
            else
            {
                // Prefix branch: only the first argument is rendered, with the prefix operator's
                // own precedence as its threshold, so a lower-precedence argument gets parens.
                ListWrapper Arg = this.GetPayloadArguments();
                string opName = p.GetPrefixOperatorName();
                OperatorPrecedence selfPrecedence = OperatorPrecedences.PrefixSelf(opName);
                TokenExpression argTokens = Arg[0].ToTokenExpression(selfPrecedence);
                // The operator token is inserted at the front of the argument's token list, and
                // that list is returned directly without checking the caller's threshold.
                argTokens.Insert(0, CalculatorTokens.CreateOperatorToken(opName));
                return argTokens;
            }
            return rVal;
        }

        /// <summary>
        /// Call-syntax layout: each argument is rendered with the default threshold, because the
        /// commas and parens already separate arguments.
        /// </summary>
        private TokenExpression ToTokenExpressionImplementationAsFunction()
        {
            ITreeToken head = Head();
            TokenExpression rVal = new TokenExpression();
            rVal.Add(head);
            UnevaluatedFunction f = GetPayload();
            // Besides controlling the commas, isFirst stays true after the loop exactly when there
            // were no arguments.
            bool isFirst = true;
            foreach (IWrapper w in f.Arguments)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    rVal.Add(CalculatorTokens.CreateCommaToken());
                }
                TokenExpression argTokens = w.ToTokenExpression();
                rVal.AddAll(argTokens);

            }
            // A close paren is added only when there are arguments, matching the opening paren in
            // the head.
            if (!isFirst)
            {
                rVal.Add(CalculatorTokens.CreateCloseParenToken());
            }
            return rVal;
        }

        public override string GetLocalEncoding(EncodingAttributeHandling handling)
        {
            return base.GetLocalEncoding(handling);

        }

        /// <summary>
        /// Always reports Function, whatever the math flag says.
        /// </summary>
        public override WrapperType GetWrapperType(bool math = true)
        {
            return WrapperTypes.Function;
                       
        }

        /// <summary>
        /// Payload cloning goes through CloneUnevaluatedFunction.
        /// </summary>
        public override UnevaluatedFunction ClonePayload(UnevaluatedFunction cloneMe)
        {
            return cloneMe.CloneUnevaluatedFunction();
        }

        /// <summary>
        /// Copy constructor used by CloneIWrapper; the base class does the copying from cloneMe.
        /// </summary>
        public FunctionWrapper(FunctionWrapper cloneMe) : base(cloneMe)
        {
        }

        public override IWrapper CloneIWrapper()
        {
            return new FunctionWrapper(this);
        }



        public override void Accept(IWrapperVisitor visitor)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this);
#pragma warning restore CS0612 // Type or member is obsolete
        }

        public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        private void Unexpected()
        {
        }
        /// <summary>
        /// Reverses the pair: the other leaf receives the visitor with this node as its second
        /// operand, so the visitor sees the pair in the opposite order.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf)
        {
            otherLeaf.Accept(visitor, this);
        }

        /// <summary>
        /// Each typed overload calls the visitor with this function node first and the typed other
        /// leaf second, which gives overload resolution the concrete types of both leaves.
        /// </summary>
        public override void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }
        public override void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf)
        {
#pragma warning disable CS0612 // Type or member is obsolete
            visitor.Visit(this, otherLeaf);
#pragma warning restore CS0612 // Type or member is obsolete
        }

        /// <summary>
        /// Returns false when other does not convert to a function wrapper. Otherwise the functions
        /// must match by EqualsWrapperFunction and the argument lists must match under the
        /// comparer, which may be null and is passed through unchanged.
        /// </summary>
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            FunctionWrapper fOther = other.ToFunctionWrapper();
            bool rVal = false;
            if (fOther != null)
            {
                UnevaluatedFunction thisU = GetPayload();
                UnevaluatedFunction otherU = fOther.GetPayload();
                if (thisU.Function.EqualsWrapperFunction(otherU.Function))
                {
                    ListWrapper l1 = thisU.Arguments;
                    ListWrapper l2 = otherU.Arguments;
                    if (l1.MathEquals(l2, comparer))
                    {
                        rVal = true;
                    }
                }
            }
            return rVal;
        }

        /// <summary>
        /// Returning false makes RoundTripTest skip function nodes and report success without
        /// encoding them.
        /// </summary>
        public override bool ShouldRoundTrip()
        {
       return       false;
        }

        /// <summary>
        /// Infix functions report InfixSelf, prefix functions report OperatorPrecedences.Prefix (a
        /// different lookup from the PrefixSelf used in the token layout), and anything else
        /// reports Unitary.
        /// </summary>
        public override OperatorPrecedence GetOperatorPrecedence()
        {
            IWrapperFunction func = this.GetPayloadFunction();
            if (func is IInfixOperatorFormat i)
            {
                return OperatorPrecedences.InfixSelf(i.GetOperatorName());
            }
            if (func is IPrefixOperatorFormat p)
            {
                return OperatorPrecedences.Prefix(p.GetPrefixOperatorName());
            }
            return OperatorPrecedence.Unitary;
        }
    }
}
