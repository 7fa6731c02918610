using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Draws horizontal lines with the graph settings horizontal line drawer.</summary>
    public class GraphSettingsHorizontalLineFamilyDrawer : DefaultDrawer
    {
        public GraphSettingsHorizontalLineFamilyDrawer()
        {
        }

        public override IModelDrawer<HorizontalLineDrawerModel> GetDrawer(HorizontalLineDrawerModel model)
        {
            // Every model gets the same shared drawer, whatever its contents.
            return CalculatorModelDrawers.GraphSettingsHorizontalLine;
        }
    }
}
