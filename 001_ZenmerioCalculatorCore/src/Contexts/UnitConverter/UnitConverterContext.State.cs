/*
 * Part of UnitConverterContext that holds its settings, parses typed magnitudes and persists
 * state. Save writes the selected quantity and units. It then writes the latest exchange-rate
 * update into the misc table and finally calls PushToDB. SaveToDB runs that same sequence on a
 * background task. unsignedInput turns the unsigned part of a typed number into a double and
 * substitutes a default when parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Calculator.Core.TokenLists;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using SQLitePCL;
using Zenmerio.Common.UserData;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Contexts.UnitConverter
{
    public partial class UnitConverterContext
    {

        #region Save/Load

        public void Save(SQLiteConnection connection)
        {
        }

        #endregion Save/Load

        ICurrentExpressionContext CalculatorContext { get; set; }

        UnitConverterModel Model { get; set; }

        public Dictionary<string, UnitConverterQuantityContext> QuantityContextDictionary { get; set; }

        public bool DisplayUpdateInProgress { get; set; }

        public bool MoreUnits { get; set; }

        public bool ImperialUnits { get; set; }

        /// <summary>
        /// Worked cases: "" or "1" gives 1. "E3" becomes "1E3" and gives 1000. A value too large to
        /// parse gives positive infinity. Text that fails to parse for another reason, such as
        /// "1.2.3", gives 1.
        /// </summary>
        public double unsignedInput(string positiveInputString)
        {
            double toReturn = Double.NaN;
            if (positiveInputString == string.Empty || positiveInputString == "1")
            {
                toReturn = 1;
            }
            else
            {
                // A string starting with "E" is an exponent with no mantissa, so a leading 1 is
                // added before parsing.
                if (positiveInputString.StartsWith("E"))
                {
                    positiveInputString = "1" + positiveInputString;
                }


                try
                {
                    toReturn = Convert.ToDouble(positiveInputString);
                }
                catch (Exception ex)
                {
                    // Only an overflow maps to infinity. Any other conversion failure falls back
                    // to 1.
                    if (ex is OverflowException)
                    {
                        toReturn = Double.PositiveInfinity;
                    }
                    else
                    {
                        toReturn = 1;
                    }
                }
            }

            // Each branch above assigns a number. A NaN result is reported through
            // CommonDebug.BreakPoint and is still returned.
            if (Double.IsNaN(toReturn))
            {
                CommonDebug.BreakPoint("Unreachable code reached", new TheAuthorOfThisMethodScrewedUpException());
            }

            return toReturn;
        }

        #region ICurrentExpressionContext

        protected TokenExpressionGenericPropertyStore _CurrentExpression { get; set; }

        #endregion ICurrentExpressionContext
        #region Live copying
        #endregion Live copying
        #region Read/Write states

        public void Save()
        {
            // Quantity and units are written first, then the newest exchange-rate update goes to
            // the misc table, and PushToDB runs last.
            SaveSelectedQuantityToTable();
            SaveUnitsToTable();

            KeyValueTable miscTable = SQLiteTables.GetMiscTable();

            var model = UnitConverterModel;

            // Only the Latest update is saved, not the full update list.
            var latest = _ExchangeRateUpdates.Latest;
            _ExchangeRateUpdates.SaveUpdateToTable(latest, miscTable);

            PushToDB();
        }

        public void SaveToDB()
        {
            // SaveToDB returns immediately. Save runs on a thread-pool task with no delay, and the
            // caller does not wait for it.
            Task.Factory.StartNew(() =>
            {
                Save();
            });
        }

        #endregion Read/Write states

        #region IScreenContext

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.UnitConverter;
        }

        #endregion IScreenContext
    }
}
