/*
 * Builds the selectable list entry for one polynomial degree: a left-aligned, padded label that
 * opens a solver screen for that degree.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.ListView
{
    public static class ListItemStatics
    {
        public static ConcreteListItem PolynomialSolverSelectionListItem(int degree)
        {
            var name = PolynomialSolverStrings.PolynomialDegreeName(degree, false);
            var textElement = new TextElement(name, PCLFonts.PolynomialSolverSelectionListItemFont, System.Drawing.Color.Black);
            textElement.HorizontalAlignment = Common.HorizontalAlignmentEnum.Left;
            var padding = ThicknessF.ProportionalThicknessIN(0.2f, 0.1f, 0.2f, 0.1f);
            textElement.Padding = padding;
            var item = new ConcreteListItem(textElement);
            // The lambda captures degree, so each item opens a solver of its own degree, built
            // from whatever parent the action supplies.
            var action = new PushContextAction((parent => new PolynomialSolverContext(parent, degree)));
            item.SetSelectionAction(action);
            return item;
        }
    }
}
