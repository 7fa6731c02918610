/*
 * Conversion modes for the IWrapper To methods, which use Default unless a caller asks for Strict
 * or TryHard.
 */
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using MathNet.Numerics.Distributions;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Common.Maths.DisplayStrings;
using System.Numerics;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core
{
    public enum WrapperConversionType
    {
        Default,
        Strict,
        TryHard,

    }
}
