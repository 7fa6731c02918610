/*
 * Part of CalculatorContext that builds the calculator element in the background, connects the
 * history display and stores the display history. StartElementCreationTask starts one background
 * task that calls the parameterless LoadFromDB and then constructs a CalculatorElement from this
 * context. SaveToDB schedules Save after a short delay. Save serializes DisplayHistory to JSON
 * under a fixed key in the misc key-value table. LoadFromDB(string) decodes that JSON, prunes
 * invalid entries and replaces DisplayHistory.
 */
using System;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.UserData;
using Newtonsoft.Json;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal partial class CalculatorContext
    {
        /// <summary>
        /// Stays null until StartElementCreationTask runs. After that it holds the task whose
        /// result is the built element.
        /// </summary>
        Task<CalculatorElement> ElementTask { get; set; }

        /// <summary>
        /// Only the first call while ElementTask is null starts work. Later calls leave the
        /// existing task in place.
        /// </summary>
        public void StartElementCreationTask()
        {
            if (ElementTask == null)
            {
                var factory = Task.Factory;
                var computeElementTask = factory.StartNew(() =>
                {
                    // State is loaded before the element is constructed, so the new
                    // CalculatorElement sees the loaded data.
                    LoadFromDB();
                    return new CalculatorElement(this);
                });

                ElementTask = computeElementTask;
            }
        }

        public void RegisterHistoryCallback(Action<IGetDisplay<ManagedListWithUpdates<IListItem>>> setHistoryList)
        {
            // Assigning replaces any earlier callback, so only the most recent receiver is
            // notified.
            History.HistoryStore.NotifyDisplay = setHistoryList;
        }

        #region History

        public DisplayHistoryViewModel History { get; private set; }

        #endregion History

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.Calculator;
        }

        public override bool CanHaveAd()
        {
            return true;
        }

        #region Save/Load stuff

        const string HistoryStoreKey = "CalculatorHistory";

        public void SaveToDB()
        {
            // SaveToDB returns at once. Save runs in a continuation about 500 ms later, so the
            // caller cannot wait for the write.
            Task delayed = Task.Delay(500);
            delayed.ContinueWith(_ => Save());
        }

        public void Save()
        {
            string encodedHistory = JsonConvert.SerializeObject(DisplayHistory);

            KeyValueTable table = SQLiteTables.GetMiscTable();
            table.UserSetString(encodedHistory, HistoryStoreKey);

            CalculatorSQLiteHelper.Save(table);
        }

        public void LoadFromDB(string encodedHistory)
        {
            if (encodedHistory != null)
            {
                // A null string leaves DisplayHistory unchanged. Otherwise ClearInvalid prunes the
                // decoded store before it replaces the current history.
                var decodedHistory = JsonConvertAdditions.DeserializeExpressionObject<CalculatorHistoryGenericPropertyStore>(encodedHistory);
                decodedHistory.ClearInvalid();

                DisplayHistory = decodedHistory as CalculatorHistoryGenericPropertyStore;
            }
        }

        #endregion Save/Load stuff
    }
}
