/*
 * Names every keyboard layout as an enum of 36 members with no explicit values, so each takes its
 * declaration index from 0 to 35, and inserting or reordering a member changes the numbers of all
 * members after it. Many layouts come in plain, Medium and Wide forms, but not every family has
 * all three: Converter has only one, MatrixEntry has no Wide form and PolynomialInput has no
 * Medium form.
 */
using System;
using Zenmerio.Calculator.Core.Keyboard;

namespace Zenmerio.Calculator.Core.Keyboard
{
    public enum KeyboardType
    {
        /// <summary>
        /// As the first member, AskModeTable is 0 and so is the value of default(KeyboardType).
        /// </summary>
        AskModeTable,
        CalculatorWide,
        CalculatorMedium,
        Calculator,
        CalculatorMatrix,
        CalculatorMatrixMedium,
        CalculatorMatrixWide,
        Constant,
        ConstantMedium,
        ConstantWide,
        Converter,
        Equation,
        EquationMedium,
        EquationWide,
        EquationPolar,
        EquationPolarMedium,
        EquationPolarWide,
        EquationParametric,
        EquationParametricMedium,
        EquationParametricWide,
        EquationXY,
        EquationXYMedium,
        EquationXYWide,
        Inequality,
        InequalityMedium,
        InequalityWide,
        MatrixEntry,
        MatrixEntryMedium,
        PolynomialInput,
        PolynomialInputWide,
        Stats,
        StatsMedium,
        StatsWide,
        TriangleSolver,
        TriangleSolverWide,
        TriangleSolverStandAlone
    }
}
