/*
 * Keeps two shared drawer instances. One draws generic expressions and is created in the static
 * constructor; the other is a horizontal-line drawer exposed through its model-drawer interface.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
    static public partial class CalculatorModelDrawers
    {
        static public IModelDrawer<IExpressionUIState> GenericExpression { get; }

        static CalculatorModelDrawers()
        {
            GenericExpression = new AbstractExpressionDrawer();
        }

        static HorizontalLineDrawer graphSettingsHorizontalLine = new HorizontalLineDrawer();
        static public IModelDrawer<HorizontalLineDrawerModel> GraphSettingsHorizontalLine => graphSettingsHorizontalLine;
    }
}
