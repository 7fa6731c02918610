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
using Zenmerio.DataLayer.SQLite;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Contexts.UnitConverter
{
    /// <summary>
    /// Unit converter screen context: selected quantity, per-quantity left and right units, input
    /// and output amounts, and currency rate updates.
    /// </summary>
    public class UnitConverterContext : CurrentExpressionContext, ISaveLoad
    {
        public UnitConverterContext(ICurrentExpressionContext calculatorContext)
        {
            CalculatorContext = calculatorContext;
            QuantityContextDictionary = new Dictionary<string, UnitConverterQuantityContext>();
            SelectedQuantityName = string.Empty;
            // Saved selections load before notifications are set up, so a resume cannot trigger
            // currency setup on half-loaded state.
            LoadFromDB();

            SetupNotifications();
        }

        public List<Quantity> QuantityList
        {
            get
            {
                var unitConverterModel = UnitConverterModel;
                var toReturn = unitConverterModel.QuantityList;
                return toReturn;
            }
        }

        void UpdatePicker()
        {
            var unitConverterModel = UnitConverterModel;
            var element = GetCacheElement();
            var unitConverterElement = element as UnitConverterElement;
            if (unitConverterModel != null && unitConverterElement != null)
            {
                unitConverterElement.CreateOrUpdatePicker(this, UnitConverterElement.ConverterPickerUpdateType.Full);
            }
        }

        /// <summary>
        /// Changes currencies and saves only when the update is newer than the latest known one, so
        /// a repeated or stale update causes no write.
        /// </summary>
        public void ApplyUpdate(ExchangeRateUpdate update)
        {
            bool wasNew = ExchangeRateUpdates.UpdateLatest(update);
            if (wasNew)
            {
                var model = UnitConverterModel;
                model.CurrencyQuantity = update.ParsedCurrencyData;
                SaveToDB();
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            SetupCurrencies();
        }

        /// <summary>
        /// Seeds the latest update from the database first, so an attempted network update is
        /// compared against the stored one and not treated as new every time.
        /// </summary>
        public void SetupCurrencies()
        {
            bool wantsCurrencies = UnitConverterModel.WantsCurrencies;
            if (wantsCurrencies)
            {
                var model = UnitConverterModel;

                ExchangeRateUpdate prepopluatateUpdate = ExchangeRateUpdates.FromDB();
                ExchangeRateUpdates.UpdateLatest(prepopluatateUpdate);

                model.PossiblyAttemptUpdate(erUpdate => ApplyUpdate(erUpdate));
            }
        }

        void SetupNotifications()
        {
            var notificationCenter = NotificationCenter.DefaultCenter;
            // Removing first keeps one observer per instance even if this runs more than once.
            notificationCenter.RemoveObserver(this);

            notificationCenter.AddObserver(this, NotificationKey.ApplicationProcessResumed, _ =>
            {
                SetupCurrencies();
            });
        }

        #region Save/Load

        public void Save(SQLiteConnection connection)
        {
        }

        #endregion Save/Load

        ICurrentExpressionContext CalculatorContext { get; set; }

        UnitConverterModel Model { get; set; }

        public Dictionary<string, UnitConverterQuantityContext> QuantityContextDictionary { get; set; }

        public bool DisplayUpdateInProgress { get; set; }

        public override void CurrentExpressionWasChanged(IGetDisplay<AbstractExpressionUIState> state)
        {
            // Skips redraws while a display update is already running, which would otherwise
            // re-enter this update.
            if (!DisplayUpdateInProgress)
            {

                var cachedElement = GetCacheElement();
                UnitConverterElement unitConverterElement = cachedElement as Graphics.UnitConverterElement;

                UnitConverterElement unitConverterElement2 = unitConverterElement as UnitConverterElement;

                if (unitConverterElement2 != null)
                {
                    var toolsAndDisplay = unitConverterElement2.KeyboardAndDisplay;

                    toolsAndDisplay.UpdateDisplay(this);
                    toolsAndDisplay.Display.InvalidateDescendants(ElementChildTypes.All);
                }
            }
        }

        public UnitConverterModel UnitConverterModel
        {
            get
            {
                // Loaded from disk on first access; ReloadModel sets it to null so the next access
                // loads it again.
                if (Model == null)
                {
                    Model = Maths.UnitConverter.UnitConverterModelStatics.FromDisk;
                }
                return Model;
            }
            private set { Model = value; }
        }

        public void ReloadModel()
        {
            UnitConverterModel = null;
        }

        public void Reset()
        {
            _CurrentExpression = null;
        }

        public void NotifyExpressionChanges()
        {
            var expression = GetCurrentExpression();
            expression.Notify();
        }

        /// <summary>
        /// For example "5" with units km and mi gives "(5km/mi)".
        /// </summary>
        public string DisplayStringForConversion(string amountString, UnitForConverter fromUnit, UnitForConverter toUnit)
        {
            string fromUnitString = amountString + fromUnit.Abbreviation;
            string toUnitString = toUnit.Abbreviation;

            string toReturn = "(" + fromUnitString + "/" + toUnitString + ")";
            return toReturn;
        }

        public string DisplayStringForCurrentConversion
        {
            get
            {
                string inputString = InputAmountDisplayString;
                var fromUnit = SelectedUnit(left: true);
                var toUnit = SelectedUnit(left: false);

                string toReturn = DisplayStringForConversion(inputString, fromUnit, toUnit);
                return toReturn;
            }
        }

        public string SelectedQuantityName { get; set; }

        /// <summary>
        /// Index of the quantity whose name matches SelectedQuantityName, or 0 when none matches,
        /// including the empty starting name. The setter ignores indexes at or past the count.
        /// </summary>
        public int SelectedQuantityIndex
        {
            get
            {
                string name = SelectedQuantityName;
                var quantityList = QuantityList;

                int i = 0;
                foreach (var quantity in quantityList)
                {
                    if (name.Equals(quantity.Name))
                    {
                        return i;
                    }
                    i++;
                }
                return 0;
            }
            set
            {
                var quantities = QuantityList;
                int count = quantities.Count;
                if (count > value)
                {
                    var quantity = quantities[value];
                    string name = quantity.Name;
                    SelectedQuantityName = name;
                }
            }
        }

        public bool MoreUnits { get; set; }

        public Quantity SelectedQuantity
        {
                // I don't like the coercion we're doing here.  Clamp it to 0 ... count-1
            get
            {
                int index = Math.Max(0, SelectedQuantityIndex);
                int count = QuantityList.Count;
                if (index >= count)
                {
                    index = count - 1;
                }

                var toReturn = UnitConverterModel[index];

                return toReturn;
            }
        }

        public bool ImperialUnits { get; set; }

        /// <summary>
        /// Creates and stores an empty context the first time a quantity name is seen, so this
        /// never returns null.
        /// </summary>
        public UnitConverterQuantityContext QuantityContext(string quantityName)
        {
            var contextDictionary = QuantityContextDictionary;
            bool containsKey = contextDictionary.ContainsKey(quantityName);

            UnitConverterQuantityContext toReturn = null;
            if (!containsKey)
            {
                toReturn = new UnitConverterQuantityContext();
                contextDictionary[quantityName] = toReturn;
            }
            else
            {
                toReturn = contextDictionary[quantityName];
            }
            return toReturn;
        }

        public void SelectedUnit(int iUnit, bool left)
        {
            var model = UnitConverterModel;
            int selectedQuantityIndex = SelectedQuantityIndex;
            Quantity quantity = model[selectedQuantityIndex];

            string name = quantity.Name;
            var quantityContext = QuantityContext(name);
            UnitForConverter unit = quantity[iUnit];
            string unitName = unit.Name;

            if (left)
            {
                quantityContext.LeftSelectedUnitName = unitName;
            }
            else
            {
                quantityContext.RightSelectedUnitName = unitName;
            }
        }

        public UnitForConverter SelectedUnit(bool left)
        {
            var selectedQuantity = SelectedQuantity;
            string name = selectedQuantity.Name;
            var quantityContext = QuantityContext(name);

            string selectedUnitName = left ? quantityContext.LeftSelectedUnitName : quantityContext.RightSelectedUnitName;
            // Falls back to the quantity's first unit when no name is stored or the stored name no
            // longer exists.
            UnitForConverter toReturn = selectedQuantity.UnitWithName(selectedUnitName);
            if (toReturn == null)
            {
                toReturn = selectedQuantity[0];
            }

            return toReturn;
        }

        public string InputUnitName
        {
            get
            {
                var unit = SelectedUnit(left: true);

                string inputString = InputAmountDisplayString;
                string toReturn;

                // Singular for "1", "-1" and a lone "-"; everything else, including "0", uses the
                // plural.
                if (inputString == "1" || inputString == "-1" || inputString == "-")
                {
                    toReturn = unit.Name;
                }
                else
                {
                    toReturn = unit.PluralName;
                }

                return toReturn;
            }
        }

        public string OutputUnitName
        {
            get
            {
                var unit = SelectedUnit(left: false);

                double outputAmount = OutputAmount;
                string toReturn;

                if (outputAmount == 1 || outputAmount == -1)
                {
                    toReturn = unit.Name;
                }
                else
                {
                    toReturn = unit.PluralName;
                }

                return toReturn;
            }
        }

        public double InputAmount
        {
            get
            {
                return CalculateInput();
            }
        }

        /// <summary>
        /// Empty or "1" gives 1. A leading E gets an implied 1, so "E3" parses as 1E3 = 1000.
        /// Overflow gives +infinity, and any other parse failure falls back to 1.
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

            if (Double.IsNaN(toReturn))
            {
                CommonDebug.BreakPoint("Unreachable code reached", new TheAuthorOfThisMethodScrewedUpException());
            }

            return toReturn;
        }

        public double CalculateInput()
        {
            string inputString = InputAmountDisplayString;


            double toReturn;
            string unsignedUnitString;
            double sign = 1;
            // A lone "-" counts as 0 and not -1, so typing a minus sign alone converts nothing.
            if (inputString.StartsWith("-"))
            {
                if (inputString == "-")
                {
                    return 0;
                }
                else
                {
                    sign = -1;
                    unsignedUnitString = inputString.Substring(1);
                }

            }
            else
            {
                sign = 1;
                unsignedUnitString = inputString;
            }

            double absValue = unsignedInput(unsignedUnitString);
            toReturn = sign * absValue;

            return toReturn;
        }

        public string InputAmountDisplayString
        {
            get
            {
                string toReturn = GetCurrentExpression().Value.DigitText;
                // With no digits typed, quantities whose units can have offsets default to 0 and
                // the rest default to 1.
                if (toReturn == null || toReturn.Length == 0)
                {
                    var quantity = SelectedQuantity;
                    bool canHaveOffset = quantity.UnitsCouldHaveOffsets;
                    if (canHaveOffset)
                    {
                        toReturn = "0";
                    }
                    else
                    {
                        toReturn = "1";
                    }
                }

                // Adds the implied mantissa so the shown string is a full number: "E5" shows
                // "1E5", "-E5" shows "-1E5".
                if (toReturn.StartsWith("E"))
                {
                    toReturn = "1" + toReturn;
                }
                else if (toReturn.StartsWith("-E"))
                {
                    string withoutNegativeOneString = toReturn.Substring(2);
                    toReturn = "-1E" + withoutNegativeOneString;
                }

                return toReturn;
            }
        }

        public double OutputAmount
        {
            get
            {
                var leftUnit = SelectedUnit(left: true);
                var rightUnit = SelectedUnit(left: false);

                var inputAmount = InputAmount;
                var toReturn = Quantity.ConvertedAmountBetweenUnits(inputAmount, leftUnit, rightUnit);
                return toReturn;
            }
        }

        public string OutputAmountString
        {
            get
            {
                double outputAmount = OutputAmount;
                var quantity = SelectedQuantity;

                // A quantity may supply its own format; null means the general number formatting
                // applies.
                string toReturn = quantity.DisplayStringOverride(outputAmount);

                if (toReturn == null)
                {
                    toReturn = outputAmount.DisplayStringWithCurrentSettings();
                }

                return toReturn;
            }
        }

        #region ICurrentExpressionContext

        protected TokenExpressionGenericPropertyStore _CurrentExpression { get; set; }


        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            if (_CurrentExpression == null)
            {
                _CurrentExpression = TokenExpressionGenericPropertyStore.Create(iGetDisplay => CurrentExpressionWasChanged(iGetDisplay));
            }

            return _CurrentExpression;
        }


        #endregion ICurrentExpressionContext

        #region Live copying

        /// <summary>
        /// Inserts a token that displays the conversion text but carries the computed output value,
        /// then notifies the calculator so it redraws.
        /// </summary>
        public void InsertToCalculator()
        {
            var calculatorExpression = CalculatorContext.GetCurrentExpression();

            var expression = calculatorExpression.Value;
            var tokenString = DisplayStringForCurrentConversion;
            var tokenValue = OutputAmount;
            var conversionExpression = new Expressions.TreeTokens.TokenExpression(tokenString, tokenValue);

            expression.InsertTokenAtCursorPosition(conversionExpression);

            calculatorExpression.Notify();
        }

        #endregion Live copying

        #region Read/Write states

        void SaveSelectedQuantityToTable()
        {
            string selectedQuantityName = SelectedQuantityName;

            // Writes to the misc table under a named lock, so concurrent writes to it serialise.
            string lockName = "foodknufflebar.db";
            lock (StaticNamedLock.NamedObject(lockName))
            {
                KeyValueTable listTable = SQLiteTables.GetMiscTable();
                const string key = "UnitConverterSelectedQuantity";
                listTable.UserSetValue(selectedQuantityName, key);
            }
        }

        public Dictionary<string, Tuple<string, string>> SelectedUnitsDictionary()
        {
            Dictionary<string, Tuple<string, string>> toReturn = new Dictionary<string,Tuple<string,string>>();

            var quantityContexts = QuantityContextDictionary;
            foreach (var pair in quantityContexts)
            {
                var quantityName = pair.Key;
                var quantityContext = pair.Value;

                var leftName = quantityContext.LeftSelectedUnitName;
                var rightName = quantityContext.RightSelectedUnitName;

                var value = new Tuple<string, string>(leftName, rightName);
                toReturn[quantityName] = value;
            }

            return toReturn;
        }

        void SaveUnitsToTable()
        {
            var unitsDictionary = SelectedUnitsDictionary();
            var unitsTable = SQLiteTables.GetQuantitiesTable();
            foreach (var pair in unitsDictionary)
            {
                string key = pair.Key;
                var tuple = pair.Value;

                var leftName = tuple.Item1;
                var rightName = tuple.Item2;

                var newValue = new Dictionary<string, object>
                {
                    { "leftunit", leftName },
                    { "rightunit", rightName }
                };

                unitsTable.UserSetValue(newValue, key);
            }
        }

        void LoadUnitsFromDB()
        {
            var unitsTable = SQLiteTables.GetQuantitiesTable();
            var entries = unitsTable.GetEntriesEnumerable();
            foreach (var entry in entries)
            {
                string name = entry.Key;
                const string leftKey = "leftunit";
                const string rightKey = "rightunit";

                string leftName = entry.StringForKey(leftKey);
                string rightName = entry.StringForKey(rightKey);

                var context = QuantityContext(name);
                context.LeftSelectedUnitName = leftName;
                context.RightSelectedUnitName = rightName;
            }
        }

        /// <summary>
        /// Both tables are written on one new connection while holding the default connection lock,
        /// so other writers wait for both.
        /// </summary>
        void PushToDB()
        {
            var quantitiesTable = SQLiteTables.GetQuantitiesTable();
            var miscTable = SQLiteTables.GetMiscTable();

            lock (CalculatorSQLiteHelper.LockObjectForDefaultConnection)
            {
                using (ISQLiteConnection db = CalculatorSQLiteHelper.NewConnection)
                {
                    quantitiesTable.Save(db);
                    miscTable.Save(db);
                }
            }
        }

        /// <summary>
        /// Fills the in-memory tables first, then writes them to the database together in PushToDB.
        /// </summary>
        public void Save()
        {
            SaveSelectedQuantityToTable();
            SaveUnitsToTable();

            KeyValueTable miscTable = SQLiteTables.GetMiscTable();

            var model = UnitConverterModel;

            var latest = ExchangeRateUpdates.Latest;
            ExchangeRateUpdates.SaveUpdateToTable(latest, miscTable);

            PushToDB();
        }

        /// <summary>
        /// Runs the save on a thread-pool task; the caller does not wait, and exceptions stay on
        /// that task.
        /// </summary>
        public void SaveToDB()
        {
            Task.Factory.StartNew(() =>
            {
                Save();
            });
        }

        public void LoadSelectedQuantityFromDB()
        {
            var miscTable = SQLiteTables.GetMiscTable();
            const string key = "UnitConverterSelectedQuantity";
            string newSelectedQuantity = miscTable.TryGetPayloadForKey(key);
            if (newSelectedQuantity != null)
            {
                SelectedQuantityName = newSelectedQuantity;
            }
        }

        public void LoadFromDB()
        {
            LoadSelectedQuantityFromDB();
            LoadUnitsFromDB();

            ExchangeRateUpdate update = ExchangeRateUpdates.FromDB();
            // The stored rates replace the model's currencies only when they are newer than the
            // latest update already held.
            bool wasNew = ExchangeRateUpdates.UpdateLatest(update);
            if (wasNew)
            {
                var quantity = Maths.UnitConverter.ExchangeRateUpdates.Latest.ParsedCurrencyData;
                var model = UnitConverterModel;
                model.CurrencyQuantity = quantity;
            }
        }

        #endregion Read/Write states

        #region IScreenContext

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.UnitConverter;
        }

        public override TitleBarInfo GetTitleBarInfo()
        {
            return new TitleBarInfo("Unit Converter", null, null);
        }

        #endregion IScreenContext

        protected override IElement CreateElement()
        {
            IElement toReturn =  new UnitConverterElement(this);
            return toReturn;
        }
    }
}
