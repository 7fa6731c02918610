#region Using directives

using System;

#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Chooses between implicit-multiplication notation and notation with every operator written
    /// out.
    /// </summary>
    public enum CalculatorExpressionFormat
    {
        /// <summary>
        /// Traditional math format: 3x = 6
        /// </summary>
        Math,
        /// <summary>
        /// Linear format that always works for the language. 3*x = 6
        /// </summary>
        Linear
    }
}
