using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    /// <summary>
    /// A test element that I used to figure out how to fix problems on Android with the 
    /// cursor changing location.
    /// </summary>
    internal partial class TestCursorFudgeFactorElement
    {
        internal TestCursorFudgeFactorElement(ICurrentExpressionContext context) : base(null)
        {
            // Children must exist before anything else runs, because GetDefaultChildren and
            // arrangement both read Content.
            CreateChildren(context);
            SetBackgroundColor(Color.Red);
        }
    }
}
