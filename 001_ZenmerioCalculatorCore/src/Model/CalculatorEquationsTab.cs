using System.Linq;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Model
{
    /// <summary>
    /// The modes of the equations tab.
    /// </summary>
    internal enum EquationsTabModeEnum
    {
        /// <summary>
        /// The member order here does not match UserExpressionType, so these values cannot be cast
        /// between the two enums.
        /// </summary>
        Function, Parametric, ImplicitFunctions, GuessMyFunctionGame, Inequalities, ComplexParametric, MyContstants, Stats, Polar
    }

    /// <summary>
    /// Choices for what exactly the UserExpressions to be populated should be.
    /// </summary>
    public enum UserExpressionType
    {
        /// <summary>Function: a normal function of variable(s) only.</summary>
        Function,
        /// <summary>Polar function: a polar function like r = function of theta, i.e., one variable.</summary>
        Polar,
        /// <summary>Parametric function: says that x = function of one variable and y = function of that variable.</summary>
        Parametric,
        /// <summary>Complex parametric function.</summary>
        Complex_Parametric,
        /// <summary>Implicit Functions: equations of two variables.</summary>
        Implicit_Function,
        /// <summary>Inequality: A Cartesian inequality from the set &lt;, &gt;, &lt;=, &gt;=, but never =</summary>
        Inequality,
        /// <summary>The guess my function game</summary>
        Guess_My_Function_Game,
        /// <summary>Don't create UserExpressions at all</summary>
        None, // don't create UserExpressions at all
        /// <summary>Assign my constants</summary>
        Constants
    }

} // End namespace Zenmerio.Calculator.Core.Model
