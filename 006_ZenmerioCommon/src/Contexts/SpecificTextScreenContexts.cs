/*
 * Builds text screens for fixed help and information pages. Most load a named text resource from
 * the app's resource provider under a given title. The resource is read through a getter, so it is
 * read when the screen asks for its text, not when the screen is built. MissingFile uses literal
 * text instead, and AboutApp builds its text from the app type and adds a Legal button that opens
 * the license screen.
 */
using System.Collections.Generic;
using Zenmerio.Common.Actions;

namespace Zenmerio.Common.Contexts {
    public static class SpecificTextScreenContexts {

        public static TextScreenContext LegalInfo()
        {
            TextScreenContext r = TextScreenContexts.FromAppProvider("Help.License.MathNet.txt",
                "MathNet license");

            return r;
        }

        
        public static TextScreenContext CalculatorHelp() {
            TextScreenContext r = TextScreenContexts.FromAppProvider("Help.Tabs.CalculatorHelp.txt",
                "Calculator tab");

            return r;
        } 

        public static TextScreenContext GraphHelp() {
            TextScreenContext r = TextScreenContexts.FromAppProvider("Help.Tabs.GraphHelp.txt",
                "Graph tab");

            return r;
        }

        public static TextScreenContext UnitConverterHelp() {
            TextScreenContext r = TextScreenContexts.FromAppProvider("Help.Tabs.UnitConverterHelp.txt",
                "Unit converter");

            return r;
        }

        public static TextScreenContext StatsHelp() {
            TextScreenContext r = TextScreenContexts.FromAppProvider("Help.Tabs.StatsHelp.txt",
                "Stats");

            return r;
        }

        public static TextScreenContext MissingFile() {
            // Note: If this method is attached to a resource file, it will creates a dependency (loop)
            return TextScreenContexts.FromContent("Oops, a file seems to be missing. Sorry about that!", "Error");
        }

        public static TextScreenContext FitPolynomial() {
            return TextScreenContexts.FromAppProvider("Help.Misc.FittingPolynomials.txt",
                "Fitting a polynomial");
        }

        public static TextScreenContext AboutGraphcalcFormat() {
            return TextScreenContexts.FromAppProvider("Help.Misc.GraphcalcFormat.txt", "Graphcalc files");
        }

        public static TextScreenContext AboutApp()
        {
            // The app type is read once and captured, so the About text always comes from the type
            // that was current when this screen was built.
            AppType type = AppEnvironment.AppType;
            string name = AppEnvironment.PlatformApp.GetCapitalizedAppName();
            string c = "About " + name;
            // Two possible titles are given here, along with the Legal label used for the right
            // button.
            TitleBarInfo info =
                TitleBarInfos.WithButtons(new List<string>() {c, "About"}, "Legal");
            AppType current = AppType.Current;
            return
                TextScreenContexts.FromGetter(
                    () => {
                        return type.About();
                    },
                    info,
                    (ctx) => {
                        // Each press pushes a freshly built license screen on top of the About
                        // screen.
                        IScreenContextAdditions.Push(ctx, LegalInfo());
                    });
        }
    }
}
