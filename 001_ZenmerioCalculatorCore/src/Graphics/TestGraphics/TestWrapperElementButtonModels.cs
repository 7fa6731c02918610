/*
 * Builds test buttons that, when pressed, push a newly produced screen context onto the given one,
 * passing false to Push.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using System;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public static class TestWrapperElementButtonModels
    {
        internal static TestWrapperElementButtonModel PushContext(Common.Contexts.IScreenContext fromContext, string title, Func<Common.Contexts.IScreenContext> toContext)
        {
            // toContext is called each time the button's action runs, not when the button is
            // built.
            return new TestWrapperElementButtonModel(title, () => ( fromContext).Push(toContext(), false));
        }
    }
}
