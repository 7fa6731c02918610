/*
 * Defines the polynomial solver tab: it reports the PolynomialSolver tab type, labels itself
 * "Polynomial Solvers" and opens on a list context.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class PolynomialSolverTab: Tab
    {
        public PolynomialSolverTab()
        {

        }
        public override TabType TabType
        {
            get
            {
                return TabType.PolynomialSolver;
            }
        }
        public override string DisplayString
        {
            get
            {
                return "Polynomial Solvers";
            }
        }
        /// <summary>
        /// Each call builds a new list context, and the MainContext argument is not used.
        /// </summary>
        public override IScreenContext GetRootContext(MainContext mc)
        {
            return new PolynomialSolverListContext();
        }
    }
}
