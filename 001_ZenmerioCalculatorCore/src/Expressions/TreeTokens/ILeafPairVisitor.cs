/*
 * Double-dispatch visitor over pairs of leaf wrappers. Its overloads cover specific ordered pairs
 * of concrete wrapper types, and broader overloads take Wrapper or IWrapper on one or both sides.
 * Argument order matters, since DoubleWrapper with ComplexWrapper and ComplexWrapper with
 * DoubleWrapper are separate methods, and so are the Fraction, BigInteger and Double pairings in
 * each direction.
 */
using System;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public interface ILeafPairVisitor
    {
        // SigFigDouble
        void Visit(SigFigDoubleWrapper x, SigFigDoubleWrapper y);
        void Visit(SigFigDoubleWrapper x, Wrapper y);
        void Visit(SigFigDoubleWrapper x, DoubleWrapper y);
        void Visit(DoubleWrapper x, SigFigDoubleWrapper y);

        // List
        void Visit(ListWrapper x, Wrapper y);
        void Visit(ListWrapper x, ListWrapper y);

        // Double
        void Visit(DoubleWrapper x, DoubleWrapper y);
        void Visit(DoubleWrapper x, ComplexWrapper z);
        void Visit(DoubleWrapper x, ErrorWrapper y);
        void Visit(DoubleWrapper x, BoolWrapper y);

        // Complex
        void Visit(ComplexWrapper x, DoubleWrapper y);
        void Visit(ComplexWrapper x, ComplexWrapper y);
        void Visit(ComplexWrapper x, ErrorWrapper y);
        void Visit(ComplexWrapper x, BoolWrapper y);
        void Visit(ComplexWrapper x, ListWrapper y);

        // Bool
        void Visit(BoolWrapper x, DoubleWrapper y);
        void Visit(BoolWrapper x, ComplexWrapper y);
        void Visit(BoolWrapper x, ErrorWrapper y);
        void Visit(BoolWrapper x, BoolWrapper y);

        // Error
        void Visit(ErrorWrapper x, IWrapper y);

        // Fraction
        void Visit(FractionWrapper x, FractionWrapper y);
        void Visit(FractionWrapper x, DoubleWrapper y);
        void Visit(FractionWrapper x, BigIntegerWrapper y);

        // Double
        void Visit(DoubleWrapper x, FractionWrapper y);
        void Visit(DoubleWrapper x, BigIntegerWrapper y);

        // BigInteger
        void Visit(BigIntegerWrapper x, DoubleWrapper y);
        void Visit(BigIntegerWrapper x, BigIntegerWrapper y);
        void Visit(BigIntegerWrapper x, FractionWrapper y);

        // Variable
        void Visit(VariableWrapper x, IWrapper y);

        // default
        void Visit(IWrapper x, IWrapper y);
    }

    /// <summary>
    /// Internal generic variant for visitors that compute a value; GetResult hands back that value
    /// of type TResult after a pair has been visited.
    /// </summary>
    internal interface ILeafPairVisitor<TResult> : ILeafPairVisitor
    {
        TResult GetResult();
    }
}
