/*
 * Binds typed keys for choosing the zoom axis and for zooming in or out, with a help line for each
 * group. The keys x, y and b pick the zoom mode in either case. The zoom keys pair a lowercase or
 * unshifted key with a shifted one that zooms by a different amount.
 */
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;

namespace Zenmerio.Calculator.Core.Actions {
    static class ZoomBindings {
        public const double BigZoom = 5;
        public const double SmallZoom = BigZoom / 20;
        /// <summary>
        /// Worked through: BigZoom is 5, SmallZoom is 5 / 20 = 0.25, and MicroscopicZoom is 0.25 /
        /// 4 = 0.0625.
        /// </summary>
        public const double MicroscopicZoom = SmallZoom / 4;

        public static void BindZooms(CalculatorActionManager manager, HelpHtmlManager helpManager) {
            manager.BindExternalTextKeyPressCaseIgnoring("x", CalculatorCommands.SetZoomModeX);
            helpManager.AddKeypressHelpLine("x", "zoom mode -- x only (ignored if x&y same scale from settings)");
            manager.BindExternalTextKeyPressCaseIgnoring("y", CalculatorCommands.SetZoomModeY);
            helpManager.AddKeypressHelpLine("y", "zoom mode -- y only (ignored if x&y same scale from settings)");
            manager.BindExternalTextKeyPressCaseIgnoring("b", CalculatorCommands.SetZoomModeBoth);
            helpManager.AddKeypressHelpLine("b", "zoom mode -- both x and y");
            // "i" runs ZoomIn and "I" zooms in by 5; "o" and "O" do the same outward. "=" and "-"
            // repeat ZoomIn and ZoomOut, while "+" and "_" use the big zoom of 5.
            manager.BindExternalTextKeyPress("i", CalculatorCommands.ZoomIn, CalculatorCommands.ZoomInBy(BigZoom));
            helpManager.AddKeypressHelpLine("u, U, i, I", "zoom in by increasing amounts");
            helpManager.AddKeypressHelpLine("p, P, o, O", "zoom out by increasing amounts");
            manager.BindExternalTextKeyPress("o", CalculatorCommands.ZoomOut, CalculatorCommands.ZoomOutBy(BigZoom));
            manager.BindExternalTextKeyPress("=", CalculatorCommands.ZoomIn);
            manager.BindExternalTextKeyPress("-", CalculatorCommands.ZoomOut);
            manager.BindExternalTextKeyPress("+", CalculatorCommands.ZoomInBy(BigZoom));
            manager.BindExternalTextKeyPress("_", CalculatorCommands.ZoomOutBy(BigZoom));
            // "p" and "u" zoom by 0.0625, and their upper-case forms by 0.25.
            manager.BindExternalTextKeyPress("p", CalculatorCommands.ZoomOutBy(MicroscopicZoom),
		CalculatorCommands.ZoomOutBy(SmallZoom));
            manager.BindExternalTextKeyPress("u", CalculatorCommands.ZoomInBy(MicroscopicZoom),
		CalculatorCommands.ZoomInBy(SmallZoom));
        }
    }
}
