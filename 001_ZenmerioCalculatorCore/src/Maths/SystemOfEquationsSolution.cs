/*
 * Holds the result of solving a linear system: all variable names, the coefficient matrix of the
 * parameterization and an optional message. The free parameters are derived as the variables not
 * listed as dependent.
 */
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Debugging;
using MathNet.Numerics.LinearAlgebra;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Maths
{
    internal class SystemOfEquationsSolution
    {
        /// <summary>
        /// Not set by the constructor, so it stays false unless assigned.
        /// </summary>
        public bool CloseToSingular { get; set; }

        public List<string> VariableNames { get; set; }
        public List<string> ParameterNames { get; set; }
        public Matrix<Complex> ParameterizationCoefficients { get; set; }
        public string Message { get; set; }

        public SystemOfEquationsSolution(List<string> dependentVariableNames, List<string> allVariableNames, Matrix<Complex> parameterizationCoefficients, string message = null)
        {
            Message = message;

            // Null name lists become empty lists, so both name lists are non-null after
            // construction. Example: all [x, y, z] with dependent [x, y] gives parameters [z],
            // kept in the order of allVariableNames.
            allVariableNames = allVariableNames ?? new List<string>();
            VariableNames = allVariableNames;

            dependentVariableNames = dependentVariableNames ?? new List<string>();
            var parameterNames =
                allVariableNames.Where(str => !dependentVariableNames.Contains(str)).ToList();
            ParameterNames = parameterNames;

            ParameterizationCoefficients = parameterizationCoefficients;
        }
    }
}
