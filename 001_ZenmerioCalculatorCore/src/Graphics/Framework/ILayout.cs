/*
 * Holds the three layout steps. Layout and Arrange take a rectangle, while Measure takes only an
 * available size.
 */
namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public interface ILayout
    {
        void Layout(System.Drawing.RectangleF available);
        void Arrange(System.Drawing.RectangleF assigned);
        void Measure(System.Drawing.SizeF available);
    }
}
