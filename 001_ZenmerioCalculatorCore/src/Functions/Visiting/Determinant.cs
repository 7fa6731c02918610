/*
 * Returns the determinant of a matrix given as a list. ListWrapperMath.Determinant does the work,
 * and its wrapper is written straight into _Result. The verb and conjunction give the wording
 * "take the determinant of".
 */
using MathNet.Numerics.LinearAlgebra;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Functions.Visiting 
{
    internal class Determinant : UnwrappingFunction
    {
        protected override void Fl(ListWrapper list)
        {
            var determinants = ListWrapperMath.Determinant(list);
            // Whatever wrapper the helper returns becomes the result, without passing through
            // _SetResultWrapper.
            _Result = determinants;
        }

        public override string FunctionName => "determinant";

        public override string GetParserName()
        {
            return "Det";
        }

        public override string GetVerb()
        {
            return "take the determinant";
        }

        public override string GetConjunction()
        {
            return "of";
        }

        public override int MinimumNumberOfArguments => 1;
    }
}
