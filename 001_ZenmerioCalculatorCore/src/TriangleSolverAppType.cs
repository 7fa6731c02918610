/*
 * The triangle solver application type. It returns fixed answers: its family value, its tab
 * context, a request for the stand-alone solver keyboard, its display name and no ads. It also
 * builds the title-bar info from two title strings and a Clear label.
 */
using Zenmerio.Common;
using System.Collections.Generic;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Tabs;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Tabs;


namespace Zenmerio.Calculator.Core
{
    public class TriangleSolverAppType : CalculatorFamilyAppType
    {
        public TriangleSolverAppType()
        { }

        public override CalculatorFamilyAppEnum GetWhichCalculatorFamilyApp()
        {
            return(CalculatorFamilyAppEnum.TriangleSolver);
        }

        /// <summary>
        /// The list argument is ignored. The tab context is always the fixed one.
        /// </summary>
        public override TabContext CreateTabContext(List<string> a)
        {
            return(TabContexts.TriangleSolver);
        }

        /// <see cref="IAppType.WantsStandAloneSolverKeyboard" />
        public override bool WantsStandAloneSolverKeyboard()
        {
            return(true);
        }

        /// <see cref="IAppType.GetCapitalizedAppName" />
        public override string GetCapitalizedAppName()
        {
            return("Triangle Solver");
        }

        /// <summary>
        /// Passes a list of two title strings together with a Clear label to
        /// TitleBarInfos.WithButtons.
        /// </summary>
        public override TitleBarInfo GetTriangleSolverTitleBarInfo()
        {
            return(TitleBarInfos.WithButtons(new List<string> { "Ad-free Triangle Solver",
                "Triangle Solver"}, "Clear"));
        }

        /// <see cref="IAppType.HasAds" />
        public override FuzzyBool HasAds()
        {
            return(FuzzyBool.No);
        }
    }
}
