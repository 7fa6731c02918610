/*
 * A tab context holding the full set of tabs, which CreateTabs builds fresh when the context is
 * constructed. CurrentTab is left at its default here.
 */
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Tabs;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class MultipleTabContext : TabContext
    {
        #region Methods

        public MultipleTabContext() : base()
        {
            Tabs = CreateTabs();
        }

        /// <summary>
        /// Each call makes new tab instances. The list order (calculator, equations, graph,
        /// reference, table, triangle solver, polynomial, settings) differs from the creation
        /// order. It is the order Tabs exposes and the order Tab(type) searches.
        /// </summary>
        public List<Tab> CreateTabs()
        {
            CalculatorTab calc = new CalculatorTab();
            EquationsTab equations = new EquationsTab();
            GraphTab graph = new GraphTab();
            ReferenceTab reference = new ReferenceTab();
            SettingsTab settings = new SettingsTab();
            TriangleSolverTab triangleSolver = new TriangleSolverTab();
            TableTab table = new TableTab();
            PolynomialSolverTab polynomial = new PolynomialSolverTab();

            List<Tab> ret = new List<Tab>()
            {
                calc,
                equations,
                graph,
                reference,
                table,
                triangleSolver,
                polynomial,
                settings
            };
            return ret;
        }

        #endregion Methods
    }
}
