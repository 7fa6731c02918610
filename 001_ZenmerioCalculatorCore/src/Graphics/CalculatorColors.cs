using Zenmerio.Common;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Shared colours used across the calculator screens.
    /// </summary>
    static public class CalculatorColors
    {
        static public Color EquationListBackground = Color.White;

        /// <summary>
        /// Light grey, the same value in all three channels.
        /// </summary>
        static public Color DaysBetweenDatesBackground = Color.FromArgb(217, 217, 217);

        /// <summary>
        /// color to set a background to for DarkMode in UnitConverterAreaElements
        /// </summary>
        static public Color DarkCopyPasteBackground = Color.FromArgb(0, 70, 70);

        /// <summary>
        /// color to set a background to for LightMOde in UnitConverterAreaElements
        /// </summary>
        static public Color LightCopyPasteBackground = Color.FromArgb(180, 255, 255);

        /// <summary>
        /// color to set a foreground to for DarkMode in UnitConverterAreaElements
        /// </summary>
        static public Color DarkCopyPasteForeground = Color.FromArgb(0, 120, 120);

        /// <summary>
        /// color to set a foreground to for LightMOde in UnitConverterAreaElements
        /// </summary>
        static public Color LightCopyPasteForeground = Color.FromArgb(150, 255, 255);


        /// <summary>
        /// Color for the some matrices stuff
        /// </summary>
        static public Color MatrixPivotEntry = Color.FromArgb(255, 0, 0);

    }
}
