/*
 * Wraps a named Variable as an expression-tree leaf and exposes it through IVariable and IGetName.
 * Display, equality and token output all depend only on the variable's name, taken from the
 * payload. Two variable leaves count as equal when their names match, whatever comparer is passed.
 * Cloning builds a new wrapper around the same Variable object instead of copying it. Leaf pairs
 * use the same double-dispatch pattern as the other wrappers, so a pair visitor sees both concrete
 * types.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class VariableWrapper : Wrapper<Variable>, IVariable, IGetName
    {
        public VariableWrapper(Variable payload) : base(payload)
        {
        }

        /// <summary>
        /// Debug text that prefixes the name so a variable leaf can be told apart in logs.
        /// </summary>
        public override string ToString()
        {
            return string.Format("VariableWrapper {0}", GetPayload().GetName());
        }

        public string GetName()
        {
            return GetPayload().GetName();
        }

        public override string DisplayStringWithoutAttributes
        {
            get
            {
                return GetName();
            }
        }

        public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
        { return visitor.Visit(this); }

        public override void Accept(IWrapperVisitor visitor) { visitor.Visit(this); }

        /// <summary>
        /// Double dispatch: the other leaf's VariableWrapper overload runs, so the visitor receives
        /// (other, this) with concrete types.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf) { otherLeaf.Accept(visitor, this); }

        public override void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }

        /// <summary>
        /// The new wrapper shares the original's Variable payload. It does not use a copy
        /// constructor.
        /// </summary>
        public override IWrapper CloneIWrapper()
        {
            return new VariableWrapper(GetPayload());
        }

        public override WrapperType GetWrapperType(bool math = true)
        {
            return WrapperTypes.Variable;
        }

        /// <summary>
        /// Only another VariableWrapper can match, and the match is an exact comparison of names.
        /// The comparer is ignored, and non-variable leaves are never equal.
        /// </summary>
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            if (other is VariableWrapper)
            {
                return ((VariableWrapper) other).GetName() == GetName();
            }

            return false;
        }

        /// <summary>
        /// Emits one VariableToken built from the name alone, so nothing beyond the name reaches
        /// the token stream.
        /// </summary>
        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            return TokenExpressions.Singleton(new VariableToken(GetName()));
        }
    }
}
