/*
 * Visitor over the thirteen concrete wrapper types that returns a value of type T from each visit.
 * It covers the same types as IWrapperVisitor, which returns nothing, and is reached through
 * IWrapper.Accept<T>.
 */
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public interface ITypedWrapperVisitor<T>
    {
        T Visit(BoolWrapper wrapper);
        T Visit(ComplexWrapper wrapper);
        T Visit(DoubleWrapper wrapper);
        T Visit(ErrorWrapper wrapper);
        T Visit(ListWrapper wrapper);
        T Visit(SigFigDoubleWrapper wrapper);
        T Visit(FractionWrapper wrapper);
        T Visit(StringWrapper wrapper);
        T Visit(UnivariateDistributionWrapper wrapper);
        T Visit(NullWrapper wrapper);
        T Visit(FunctionWrapper wrapper);
        T Visit(BigIntegerWrapper wrapper);
        T Visit(VariableWrapper wrapper);
    }
}
