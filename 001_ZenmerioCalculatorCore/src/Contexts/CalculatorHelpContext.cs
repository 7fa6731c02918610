using Zenmerio.Common;
using System;
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// ScreenContext that has the help choices in it (calculator, converter)
    /// </summary>
    
    public class CalculatorHelpContext : ListScreenContext
    {
        #region TitleBar

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            TitleBarInfo result = TitleBarInfos.FromTitles("Help");
            return result;
        }

        #endregion

        #region AboutRow

        /// <summary>
        /// Does what the name says (makes a row for (phone)helpwithptions for about app
        /// </summary>
        /// <returns>A list ITappables</returns>
        public static IListItem AboutRow()
        {
            var appName = AppEnvironment.PlatformApp.GetCapitalizedAppName();
            var title = "About " + appName;
            // Screens are built only when a row is tapped, so each tap creates a new screen.
            Func<IScreenContext> callback = () => SpecificTextScreenContexts.AboutApp();
            return ListItems.PushContext(title, callback);
        }
        #endregion

        #region Calculator

        /// <summary>
        /// Help with the calculator
        /// </summary>
        /// <returns>An ITappable that moves to help calculator</returns>
        public IListItem CalculatorHelp()
        {
            return ListItems.PushContext("Calculator", () =>
                SpecificTextScreenContexts.CalculatorHelp());
        }

        #endregion

        #region Graph

        /// <summary>
        /// Help with the graph
        /// </summary>
        /// <returns>An ITappable that moves to help graph</returns>

        public IListItem GraphHelp()
        {
            return ListItems.PushContext("Graph", () =>
                SpecificTextScreenContexts.GraphHelp());
        }

        #endregion

        #region Converter

        /// <summary>
        /// Help with the converter
        /// </summary>
        /// <returns>An ITappable that moves to help converter</returns>

        public IListItem ConverterHelp()
        {
            return ListItems.PushContext("Unit Converter", () =>
                SpecificTextScreenContexts.UnitConverterHelp());
        }
        #endregion

        #region Stats

        public IListItem StatsHelp()
        {
            return ListItems.PushContext(new TextWithHint("Stats", "with optional regression"), () =>
               SpecificTextScreenContexts.StatsHelp());
        }

        #endregion

        #region Url scheme


        public IListItem UrlSchemHelp()
        {
            return ListItems.PushContext(new TextWithHint("Url Scheme"), () =>
               SpecificWebScreenContexts.UrlScheme());
        }


        #endregion

        #region Fitting polynomials

        public IListItem FittingPolynomials()
        {
            return ListItems.PushContext("Fit a polynomial to a list of points", () =>
                SpecificTextScreenContexts.FitPolynomial());
        }
        #endregion

        #region IListScreenContext



        /// <summary>
        /// A lazy iterator, so the platform check runs each time the rows are enumerated, not once
        /// at construction.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()

        {
            yield return AboutRow();

            yield return CalculatorHelp();
            yield return GraphHelp();
            yield return ConverterHelp();

            yield return StatsHelp();
            yield return FittingPolynomials();

            // The URL scheme row appears only on iOS, and only when a platform calculator app
            // exists.
            if (CalculatorAppEnvironment.GetPlatformCalculatorApp() != null && WJOperatingSystem.Current.IsIOS())
            {
                yield return UrlSchemHelp();
            }
        }

        #endregion


    }
}
