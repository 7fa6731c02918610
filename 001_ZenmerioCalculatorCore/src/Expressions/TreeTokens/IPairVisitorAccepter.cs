/*
 * Accepting side of the pair visitor. It has an Accept overload for each of thirteen concrete
 * wrapper types as the other leaf, so the other operand's concrete type is fixed at compile time
 * when an overload is chosen. AcceptReversed takes the other leaf only as IWrapper, so its type is
 * not known statically there.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public interface IPairVisitorAccepter
    {
        void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf);
        void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf);
    }
}
