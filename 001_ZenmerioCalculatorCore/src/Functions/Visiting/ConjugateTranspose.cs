/*
 * Returns the conjugate transpose of a matrix given as a list, registered under the parser name
 * CT. Lists that cannot be read as a complex matrix give an Invalid matrix error.
 */
using MathNet.Numerics.LinearAlgebra;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions.Visiting 
{
    internal class ConjugateTranspose: UnwrappingFunction
    {
        public override string GetVerb()
        {
            return "take the conjugate transpose of";
        }
        
        public override string FunctionName => "conjugate transpose";

        public override string GetParserName()
        {
            return "CT";
        }

        public override int MinimumNumberOfArguments => 1;

        protected override void Fl(ListWrapper list)
        {
            var matrix = list.ToMathNetComplexMatrix(false);
            if (matrix == null)
            {
                _SetError("Invalid matrix");
                return;
            }
            // Rows become columns and entries are conjugated; e.g. [[1, i], [2, 3]] becomes [[1,
            // 2], [−i, 3]].
            var result = new ListWrapper(matrix.ConjugateTranspose());
            _SetResultWrapper(result);
        }
    }
}
