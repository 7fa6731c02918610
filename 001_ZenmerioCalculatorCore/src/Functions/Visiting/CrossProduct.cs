/*
 * Computes the cross product of two list arguments by delegating to ListWrapperMath.CrossProduct
 * and storing its wrapper as the result. Its default error text concerns vectors of unequal
 * length.
 */
using MathNet.Numerics.LinearAlgebra;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class CrossProduct : UnwrappingFunction
    {
        protected override string DefaultErrorMessage()
        {
            // Supplies the base class's default error text for this function.
            return Zenmerio.Calculator.Core.Expressions.Parser.ErrorMessages.CrossProductRequiresVectorsOfEqualLength;
        }

        protected override void Fll(ListWrapper list1, ListWrapper list2)
        {
            var x = ListWrapperMath.CrossProduct(list1, list2);
            _SetResultWrapper(x);
        }

        public override int MinimumNumberOfArguments => 2;

        public override string FunctionName => "cross product";

        public override string GetParserName()
        {
            return "Cross";
        }
    }
}
