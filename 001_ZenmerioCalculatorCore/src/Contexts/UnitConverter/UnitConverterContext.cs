/*
 * Drives a unit converter screen: the typed expression is read as an input amount, converted
 * between the units chosen for the selected quantity, and can be inserted with a label into the
 * calculator's expression. Selection state lives in a lazily loaded model plus a dictionary of
 * left and right unit names per quantity name; Initialize loads it from key-value tables and
 * SaveToTable or SaveToDisk writes it back. Exchange-rate updates can arrive on any thread and are
 * moved to the main thread. Each is applied only when UpdateLatest accepts it, and is then saved
 * and followed by a reload request. Instances come from New, because the constructor only creates
 * the exchange-rate lock and Initialize then loads stored state and registers for notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.UserData;

using Zenmerio.DataLayer.UserData;

using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.GenericProperties;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;





namespace Zenmerio.Calculator.Core.Contexts.UnitConverter
{
    public partial class UnitConverterContext : CurrentExpressionContext, ICloseOKContext
    {
        /// <summary>
        /// The unit picker's columns in order: quantity, then the input and output units.
        /// </summary>
        public enum ConverterPickerColumn { Quantity, InputUnit, OutputUnit }



        /// <summary>
        /// With global true the Misc table comes from the global cache and helper is never touched,
        /// which is why GetExchangeRateTable can pass null; otherwise it comes from the window
        /// model's tables through helper.
        /// </summary>
        private static KeyValueTable GetMiscTable(bool global, IGetWindowModel helper)
        {
            string name = "Misc";
            if (global)
            {
                return TableCache.Global.GetKeyValueTable(name);
            }
            else
            {
                return helper.GetTablesViaWM().GetKeyValueTable(name, helper.GetWindowModel());
            }
        }



        // CloseOKContext

        public void CloseOK()
        {
            // The converted value goes into the calculator's expression first, and only then is
            // this context popped.
            this.InsertToCalculator();
            this.Pop();

        }



        /// <summary>
        /// Merges the "ExchangeRates" and "ExchangeRatesLastUpdate" entries of the global Misc
        /// table into the global "ExchangeRates" table, then sets both Misc keys to null, so later
        /// calls find nothing left to merge from Misc.
        /// </summary>
        public static KeyValueTable GetExchangeRateTable()
        {
            KeyValueTable table = TableCache.Global.GetKeyValueTable("ExchangeRates");
            KeyValueTable misc = GetMiscTable(true, null);
            table.MergeValues(() => { return misc; }, new string[] { "ExchangeRates", "ExchangeRatesLastUpdate" });
            misc.SetValue("ExchangeRates", null);
            misc.SetValue("ExchangeRatesLastUpdate", null);
            return table;
        }
        /// <summary>
        /// Backing store for _ExchangeRateUpdates; it stays null until the getter first creates it.
        /// </summary>
        ExchangeRateUpdates ___ExchangeRateUpdates { get; set; }
        object ExchangeRateLockObject { get; set; }
        ExchangeRateUpdates _ExchangeRateUpdates
        {
            get
            {
                void create()
                {
                    this.___ExchangeRateUpdates = new ExchangeRateUpdates(GetExchangeRateTable());
                }
                // LockAdditions.GetOrCreate is given ExchangeRateLockObject, which the constructor
                // sets before any access, so the first read builds an ExchangeRateUpdates from the
                // exchange-rate table.
                return LockAdditions.GetOrCreate(() => this.___ExchangeRateUpdates, ExchangeRateLockObject, create);
            }
        }

        /// <summary>
        /// Adds nothing to the base behaviour and only delegates.
        /// </summary>
        public override ICalculatorBindingTable GetCalculatorBindingTable()
        {
            return base.GetCalculatorBindingTable();
        }


        public List<Quantity> QuantityList
        {
            get
            {
                return this.UnitConverterModel.QuantityList;
            }
        }


        /// <summary>
        /// Does a full picker rebuild, and does nothing while no UnitConverterElement is cached,
        /// for example before the element has been created.
        /// </summary>
        void UpdatePicker()
        {

            var model = this.UnitConverterModel;
            var element = this.GetUnitConverterElement();

            if ((model != null) && (element != null))
            {
                element.CreateOrUpdatePicker(this, UnitConverterElement.ConverterPickerUpdateType.Full);
            }


        }

        /// <summary>
        /// Callback target for updates that may arrive on another thread; PerformOnMainThread
        /// defers ApplyUpdate so the model and tables are changed on the main thread.
        /// </summary>
        public void AnyThreadApplyUpdate(ExchangeRateUpdate update)
        {
            this.PerformOnMainThread(() =>
            {
                this.ApplyUpdate(update);
            });
        }
        public void ApplyUpdate(ExchangeRateUpdate update)
        {
            // Only an update that UpdateLatest accepts replaces the currency quantity, saves
            // selections and rates to tables, saves the global cache locally and requests a
            // reload; rejected updates change nothing.
            if (this._ExchangeRateUpdates.UpdateLatest(update))
            {
                var model = this.UnitConverterModel;
                var quantity = update.ParsedCurrencyData;
                model.CurrencyQuantity = quantity;
                this.SaveToTable();
                TableCache.Global.SaveLocal();
                this.ReloadWhenPossible();
            }
        }



        public override void OnResume()
        {
            base.OnResume();


            // Currency data is set up before the picker is rebuilt, so the rebuilt picker sees the
            // current currency quantity.
            this.SetupCurrencies();
            this.UpdatePicker();

        }

        public void SetupCurrencies()
        {

            // Skipped entirely when the model does not want currencies, so no stored rates are
            // read and no update is attempted.
            if (this.UnitConverterModel.WantsCurrencies)
            {

                var model = this.UnitConverterModel;
                var previous = this._ExchangeRateUpdates.FromDB();
                // The stored update is offered first; the model may then try for a newer one, and
                // its callback can run on any thread, so it goes through AnyThreadApplyUpdate.
                this._ExchangeRateUpdates.UpdateLatest(previous); // this will replace previous if it is fresher
                model.PossiblyAttemptUpdate((erUpdate) =>
                {
                    this.AnyThreadApplyUpdate(erUpdate);
                });
                this.ReloadWhenPossible();
            }
        }

        /// <summary>
        /// Reload only rebuilds the picker and always reports success.
        /// </summary>
        public override bool Reload()
        {
            this.UpdatePicker();
            return true;
        }

        void SetupNotifications()
        {
            var center = WJNotificationCenter.DefaultCenter;
            // Removes any earlier registration for this context before adding one, so each generic
            // property update requests a reload.
            center.RemoveObserver(this);
            center.ConditionallyAddObserver(
                this,
                NotificationKey.GenericPropertyUpdate,
                (Notification _) =>
                {
                    this.ReloadWhenPossible();
                });

        }


        /// <summary>
        /// Creates only the lock that guards lazy creation of exchange-rate updates; the rest of
        /// setup is in Initialize, which New calls right after construction.
        /// </summary>
        protected UnitConverterContext(ICurrentExpressionContext calculatorContext) : base(calculatorContext)
        {
            this.ExchangeRateLockObject = new object();

        }
        protected void Initialize(ICurrentExpressionContext calculatorContext)
        {
            base.Initialize();
            // CalculatorContext and the dictionary must exist before LoadFromDB, because
            // LoadUnitsFromDB fills the dictionary through QuantityContext.
            this.CalculatorContext = calculatorContext;
            this.QuantityContextDictionary = new Dictionary<string, UnitConverterQuantityContext>();
            // The empty name makes the getter fall back to the first quantity unless
            // LoadSelectedQuantityFromDB finds a stored name.
            this.SelectedQuantityName = "";
            this.LoadFromDB();
            this.SetupNotifications();

            // Setup HELP

            this.HelpManager.AddIntroParagraph("Typed math will work, e.g. e^3, 2pi, etc.");
        }

        /// <summary>
        /// Factory that runs the constructor and then Initialize, so no caller sees a half-set-up
        /// context.
        /// </summary>
        public static UnitConverterContext New(ICurrentExpressionContext calculatorContext)
        {
            var context = new UnitConverterContext(calculatorContext);
            context.Initialize(calculatorContext);
            return context;

        }
        public override void UpdateModelOnResume()
        {
            // Only a Full reload discards the model and re-reads currencies. Other resumes keep
            // the current model.
            if(this.GetReloadTypeNextOrCurrentResume() == ReloadType.Full)
            {
                // A full reload rebuilds the model, and TryUpdateCurrencies then puts the stored
                // exchange rates back on the fresh model.
                this.UnitConverterModel.Reload(true);
                this.TryUpdateCurrencies();
            }
            base.UpdateModelOnResume();
        }
        public override void CurrentExpressionWasChanged(IGetDisplay<IExpressionUIState> state)
        {
            
            // While DisplayUpdateInProgress is set, the display is not refreshed again.
            if (!(this.DisplayUpdateInProgress))
            {

                var element = this.GetUnitConverterElement();
                if (element != null)
                {
                    var keyboardAndDisplayElement = element.KeyboardAndDisplay;
                    keyboardAndDisplayElement.UpdateDisplay(this);
                    // After the display text is updated, its descendants' frames are invalidated
                    // so they are laid out again.
                    keyboardAndDisplayElement.Display.InvalidateDescendants(ElementChildTypes.Default, InvalidationType.Frame);

                }
            }

        }




        public UnitConverterModel UnitConverterModel
        {
            get
            {
                // The model is loaded from disk on first use, and again after ReloadModel sets it
                // to null.
                if (this.Model == null)
                {
                    this.Model = UnitConverterModelStatics.FromDisk();
                }
                return this.Model;
            }
            private set
            {
                this.Model = value;
            }
        }


        public void ReloadModel()
        {
            this.UnitConverterModel = null;
        }
        public void Reset()
        {
            // Clearing the store makes the next GetCurrentExpression call build a new default one.
            this._CurrentExpression = null;
        }

        public void NotifyExpressionChanges()
        {
            this.GetCurrentExpression().Notify();
        }

        public String DisplayStringForConversion(string amountString, UnitForConverter fromUnit, UnitForConverter toUnit)
        {

            // Builds the label for an inserted result; for example amount "5" with abbreviations
            // km and mi gives "(5km/mi)".
            return "(" + amountString + fromUnit.Abbreviation + "/" + toUnit.Abbreviation + ")";

        }
        public string DisplayStringForCurrentConversion
        {
            get
            {
                var amountString = this.InputAmountDisplayString;
                var fromUnit = this.SelectedUnit(true);
                var toUnit = this.SelectedUnit(false);
                return this.DisplayStringForConversion(amountString, fromUnit, toUnit);

            }
        }

        string _SelectedQuantityName { get; set; }

        public string SelectedQuantityName
        {
            get
            {
                // When the stored name is null, empty or whitespace and quantities exist, the
                // first quantity's name is stored and returned; with no quantities the unset value
                // is returned as it is.
                if (String.IsNullOrWhiteSpace(this._SelectedQuantityName) && (!(this.QuantityList.IsEmptyEnumerable())))
                {
                    this._SelectedQuantityName = this.QuantityList[0].Name;
                }
                return this._SelectedQuantityName;
            }
            set
            {
                this._SelectedQuantityName = value;
            }
        }
        public int SelectedQuantityIndex
        {

            get
            {
                var iTarget = this.SelectedQuantityName;
                var iList = this.QuantityList;
                var i = 0;
                foreach (var iEntry in iList)
                {


                    // A linear search by name; a name that matches no quantity gives 0, the same
                    // as the first quantity.
                    if (iTarget.Equals(iEntry.Name))
                    {
                        return i;
                    }
                    i++;
                }
                return 0;
            }

            set
            {

                var iList = this.QuantityList;
                // An index at or past Count is ignored and the current selection stays.
                if (iList.Count > value)
                {
                    var quantityName = iList[value].Name;
                    this.SelectedQuantityName = quantityName;
                }

            }
        }
        public Quantity SelectedQuantity
        {

            get
            {

                // The index is clamped into 0..count-1 before indexing the model; for example
                // index 5 with 3 quantities becomes 2.
                var value = Math.Max(0, this.SelectedQuantityIndex);
                var count = this.QuantityList.Count;
                if (value >= count)
                {
                    value = count-1;
                }
                var selectedQuantity = this.UnitConverterModel[value];
                return selectedQuantity;
            }

        }

        /// <summary>
        /// Any name asked about gets an entry, and an empty context is created and stored the first
        /// time; SaveUnitsToTable later writes every entry.
        /// </summary>
        public UnitConverterQuantityContext QuantityContext(String quantityName)
        {
            var dict = this.QuantityContextDictionary;
            var containsKey = dict.ContainsKey(quantityName);

            UnitConverterQuantityContext context = null;
            if (!containsKey)
            {
                context = new UnitConverterQuantityContext();
                dict[quantityName] = context;
            }
            else
            {
                context = dict[quantityName];
            }

            return context;
        }

        /// <summary>
        /// Stores the name of unit iUnit of the selected quantity as the left (input) or right
        /// (output) choice, keyed by quantity name so each quantity keeps its own pair.
        /// </summary>
        public void SelectedUnit(int iUnit, bool left)
        {


            var model = this.UnitConverterModel;
            var iQuantity = this.SelectedQuantityIndex;
            var quantity = model[iQuantity];
            var quantityName = quantity.Name;
            var context = this.QuantityContext(quantityName);
            var selectedUnit = quantity[iUnit].Name;

            if (left)
            {
                context.LeftSelectedUnitName = selectedUnit;
            }
            else
            {
                context.RightSelectedUnitName = selectedUnit;
            }



        }


        public UnitForConverter SelectedUnit(bool left)
        {


            var quantity = this.SelectedQuantity;

            var quantityName = quantity.Name;
            var context = this.QuantityContext(quantityName);
            var unitName = left ? context.LeftSelectedUnitName : context.RightSelectedUnitName;


            // The stored name can be null or match no unit of this quantity.
            var unit = quantity.UnitWithName(unitName);

            if (unit == null)
            {
                // In either case the first unit of the quantity is used, so callers always get a
                // unit.
                unit = quantity[0];
            }
            return unit;

        }

        public string InputUnitName
        {
            get
            {
                var unit = this.SelectedUnit(true);
                var amount = this.InputAmountDisplayString;
                string name;
                // The test is on the display text, so "1", "-1" and "-" take the singular name
                // while "2" or "1.0" take the plural.
                if ((amount == "1") || (amount == "-1") || (amount == "-"))
                {
                    name = unit.Name;
                }
                else
                {
                    name = unit.PluralName;
                }

                return name;
            }


        }

        public string OutputUnitName
        {
            get
            {
                var unit = this.SelectedUnit(false);
                var amount = this.OutputAmount;
                string name;
                // The test is on the computed number, so only exactly 1 or -1 is singular; 0.9999
                // gives the plural.
                if ((amount == 1) || (amount == -1))
                {
                    name = unit.Name;
                }
                else
                {
                    name = unit.PluralName;
                }

                return name;
            }


        }

        public double InputAmount
        {
            get
            {
                return this.CalculateInput();
            }
        }


        public static double UnsignedInput(string positiveInputString)
        {

            double parsed = Double.NaN;
            // An empty string or "1" gives 1 without parsing.
            if ((positiveInputString == "") || (positiveInputString == "1"))
            {
                parsed = 1;
            }
            else
            {

                // A leading exponent marker gets a mantissa; for example "E3" becomes "1E3" before
                // TryParse.
                if (positiveInputString.StartsWithInvariant("E"))
                {
                    positiveInputString = "1" + positiveInputString;
                }

                parsed = positiveInputString.TryParse();
            }
            return parsed;
        }

        public double InputFromDisplayString(string inputString)
        {
            string positiveString;
            double mult = 1;
            if (inputString.StartsWithInvariant("-"))
            {
                // A lone minus sign returns NaN at once, without reaching expression evaluation.
                if (inputString == "-")
                {
                    return Double.NaN;
                }
                mult = -1;

                // For example "-2.5" gives mult -1, "2.5" is parsed, and the value is -2.5.
                positiveString = inputString.Substring(1);
            }
            else
            {
                mult = 1;
                positiveString = inputString;
            }
            var parsed = UnitConverterContext.UnsignedInput(positiveString);
            var value = mult * parsed;

            // Handle expression
            if (Double.IsNaN(value))
            {
                try
                {
                    // The debug break count is raised for the evaluation and lowered in finally,
                    // so it is restored even when decoding or evaluation throws; a thrown
                    // exception leaves value as NaN.
                    CommonDebug.IncrementBreakCount();
                    value = TokenExpression.Decode(inputString).Evaluate(this).DoublePayload;
                }
                catch
                {
                    // ignore
                }
                finally
                {
                    CommonDebug.DecrementBreakCount();
                }
            }
            return value;

        }

        public double CalculateInput()
        {
            var input = this.InputAmountDisplayString;
            var value = this.InputFromDisplayString(input);
            return value;
        }

        public string InputAmountDisplayString
        {
            get
            {

                string input;
                // An empty display counts as "0" for quantities whose units could have offsets and
                // as "1" for the rest.
                if(String.IsNullOrEmpty(input = this.GetCurrentExpression().GetDisplay().GetText()))
                {
                    if (this.SelectedQuantity.UnitsCouldHaveOffsets)
                    {
                        input = "0";
                    }
                    else
                    {
                        input = "1";
                    }
                }

                // A leading "E" or "-E" gets a mantissa; for example "E5" becomes "1E5" and "-E5"
                // becomes "-1E5".
                if (input.StartsWithInvariant("E"))
                {
                    input = "1" + input;
                }
                else if (input.StartsWithInvariant("-E"))
                {
                    var suffix = input.Substring(2);
                    input = "-1E" + suffix;
                }

                return input;
            }
        }

        public double OutputAmount
        {
            get
            {

                var fromUnit = this.SelectedUnit(true);
                var toUnit = this.SelectedUnit(false);

                // Recomputed on every access from the current text and both unit selections;
                // nothing is cached.
                var newAmount = Quantity.ConvertedAmountBetweenUnits(this.InputAmount, fromUnit, toUnit);
                return newAmount;

            }
        }


        public string OutputAmountString
        {
            get
            {

                var quantity = this.SelectedQuantity;
                var outputDouble = this.OutputAmount;
                // A non-null display override from the quantity wins; otherwise the number is
                // formatted with the current settings.
                var displayString = quantity.DisplayStringOverride(outputDouble) ?? outputDouble.DisplayStringWithCurrentSettings(this);
                return displayString;

            }
        }




        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {

            // Built lazily, with a change callback that routes every edit to
            // CurrentExpressionWasChanged.
            if (this._CurrentExpression == null)
            {
                Action<IGetDisplay<IExpressionUIState>> cb = (iGetDisplay) =>
                {
                    this.CurrentExpressionWasChanged(iGetDisplay);
                };
                this._CurrentExpression = TokenExpressionGenericPropertyStores.Default(cb, this);

            }

            return this._CurrentExpression;
        }



        public void InsertToCalculator()
        {

            var expressionStore = this.CalculatorContext.GetCurrentExpression();
            var tokenExpression = expressionStore.Value;
            var label = this.DisplayStringForCurrentConversion;
            // The output amount is wrapped as a double with the conversion label and inserted at
            // the calculator expression's cursor.
            var wrapper = Wrappers.Double(this.OutputAmount, label); 
            tokenExpression.InsertTokenAtCursorPosition(wrapper);
            // Notify lets the calculator's expression store report the change.
            expressionStore.Notify();

        }


        void SaveSelectedQuantityToTable()
        {
            var quantityName = this.SelectedQuantityName;

            // The write to the window model's Misc table happens under the named lock
            // "calculator.db".
            lock (StaticNamedLock.NamedObject("calculator.db"))
            {
                var misc = UnitConverterContext.GetMiscTable(false, this);
                string key = "UnitConverterSelectedQuantity";
                misc.SetString(key, quantityName);
            }
        }
        public Dictionary<string, Tuple<string, string>> SelectedUnitsDictionary()
        {
            // Builds a snapshot of left and right unit names for each quantity context; a name is
            // null where that side was never chosen or loaded.
            var dict = new Dictionary<String, Tuple<string, string>>();
            foreach(var assoc in this.QuantityContextDictionary)
            {
                var quantityName = assoc.Key;
                var context = assoc.Value;
                var left = context.LeftSelectedUnitName;
                var right = context.RightSelectedUnitName;
                var unitTuple = new Tuple<string, string>(left,right);
                dict[quantityName] = unitTuple;

            }
            return dict;
        }
        void SaveUnitsToTable()
        {
            
            var quantityUnitsDict = this.SelectedUnitsDictionary();
            var table = this.GetQuantitiesTable();
            foreach(var assoc in quantityUnitsDict)
            {
                var quantityName = assoc.Key;
                var tup = assoc.Value;
                var leftUnit = tup.Item1;
                var rightUnit = tup.Item2;
                // Each quantity is written under its own name with "leftunit" and "rightunit", the
                // same keys LoadUnitsFromDB reads.
                var value = new Dictionary<string,object> { { "leftunit", leftUnit }, { "rightunit", rightUnit } };
                table.SetDictionary(value, quantityName);
            }

        }

        void TryUpdateCurrencies() {
            // Reads only the stored update and never calls PossiblyAttemptUpdate; the currency
            // quantity changes only when UpdateLatest accepts the stored update.
            var previous = this._ExchangeRateUpdates.FromDB();
            if (this._ExchangeRateUpdates.UpdateLatest(previous))
            {
                var currencies = this._ExchangeRateUpdates.Latest.ParsedCurrencyData;
                this.UnitConverterModel.CurrencyQuantity = currencies;
            }
        }

        void LoadUnitsFromDB()
        {
   
            var table = this.GetQuantitiesTable();
            // Each stored entry is keyed by quantity name and goes through QuantityContext, so a
            // context is created for it if needed.
            var entries = table.GetEntriesEnumerable();
            foreach (var entry in entries)
            {
                var quantityName = entry.Key;
                var leftUnitKey = "leftunit";
                var rightUnitKey = "rightunit";
                var leftUnit = entry.StringForKey(leftUnitKey);
                var rightUnit = entry.StringForKey(rightUnitKey);
                var context = this.QuantityContext(quantityName);
                context.LeftSelectedUnitName = leftUnit;
                context.RightSelectedUnitName = rightUnit;
            }



        }


        public UnitForConverter UnitForDefineAUnit()
        {
            // Returns the left-selected unit only when a user-defined quantity with the selected
            // name contains it, stopping at the first match; otherwise, or when there is no
            // user-defined list, it returns null.
            var quantities = this.UnitConverterModel.ExistingUserDefinedQuantityList;
            UnitForConverter unit = null;
            if (quantities != null)
            {
                var unitName = this.SelectedUnit(true).Name;
                var quantityName = this.SelectedQuantityName;
                foreach(var quantity in quantities)
                {
                    if(quantity.Name == quantityName)
                    {
                        var testUnit = quantity.UnitWithName(unitName);
                        if (testUnit != null)
                        {
                            unit = testUnit;
                            break;
                        }
                    }
                }

            }
            return unit;

        }

        void PushToDB()
        {
            // Window-model tables are saved first, then the global cache is saved locally.
            this.SaveAllTablesViaWM();
            TableCache.Global.SaveLocal();
        }



        public void SaveToTable()
        {
            this.SaveSelectedQuantityToTable();
            this.SaveUnitsToTable();

            // Besides the selections, the latest exchange-rate update is written into the global
            // exchange-rate table; disk persistence is left to SaveToDisk or the caller.
            var erTable = UnitConverterContext.GetExchangeRateTable();
            var model = this.UnitConverterModel;
            var erUpdates = this._ExchangeRateUpdates;
            var latest = erUpdates.Latest;
            erUpdates.SaveUpdateToTable(latest, erTable);
        }
        public void SaveToDisk()
        {


            // SaveToTable fills the tables, and PushToDB then saves them.
            this.SaveToTable();
            this.PushToDB();
          

        }



        public void LoadSelectedQuantityFromDB()
        {

            var misc = UnitConverterContext.GetMiscTable(false, this);
            string key = "UnitConverterSelectedQuantity";
            var quantityName = misc.StringForKey(key);
            // A missing stored name leaves the current value, so the getter can fall back to the
            // first quantity.
            if (quantityName != null)
            {
                this.SelectedQuantityName = quantityName;
            }

        }



        public void LoadFromDB()
        {
            // Loads in order: the selected quantity name, the unit selection for each quantity,
            // then the stored exchange rates into the model.
            this.LoadSelectedQuantityFromDB();
            this.LoadUnitsFromDB();
            this.TryUpdateCurrencies();
        }

        public bool UpdateUserDefinedUnit(UnitForConverter existing, UnitForConverter replacement, Quantity containingQuantity)
        {
            return this.UnitConverterModel.UpdateUserDefinedUnit(existing, replacement, containingQuantity);
        }


        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles(new string[] { "Unit Converter" });
        }
        protected override IElement CreateElement()
        {
            // The element uses the platform app's unit converter style; GetUnitConverterElement
            // later gets it back by casting the cached element, and gets null when none is cached.
            var style = CalculatorAppEnvironment.GetPlatformCalculatorApp().GetUnitConverterStyle();
            return new UnitConverterElement(null, this, style);


        }
        public override IGenericCommand GetEnterKeypressCommand()
        {
            // Enter maps to CloseOK, which inserts the result into the calculator and pops this
            // context.
            return CommonCommands.CloseOK;
        }

        UnitConverterElement GetUnitConverterElement()
        {
            return this.GetCacheElement() as UnitConverterElement;
        }

    }







}
