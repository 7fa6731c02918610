/*
 * Holds the one shared family drawer used for graph-settings horizontal lines.
 */
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    static public class CalculatorFamilyDrawers
    {
        static public FamilyDrawer GraphSettingsHorizontalLine { get; } = new GraphSettingsHorizontalLineFamilyDrawer();
    }
}
