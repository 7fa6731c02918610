using System;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.DataLayer.SQLite;
using Newtonsoft.Json;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Calculator screen context that owns the expression history and persists it as JSON under one
    /// key in the misc key/value table.
    /// </summary>
    public class CalculatorContext : EditableExpressionContext, ISaveLoad, ContextInterfaces.IClearAllActionContext,
        ContextInterfaces.ICurrentExpressionContext
    {
        /// <summary>
        /// The history context must exist before anything reads DisplayHistory or registers a
        /// history callback.
        /// </summary>
        public CalculatorContext()
        {
            CreateDisplayHistoryContext();
        }

        public void ClearAll()
        {
            var expression = GetCurrentExpression();

            expression.Value.Clear();

            // The current expression is cleared first and notified last, so listeners see the
            // emptied expression and the cleared history together.
            History.HistoryStore.ClearAll(true);

            expression.Notify();
        }

        Task<CalculatorElement> ElementTask { get; set; }

        /// <summary>
        /// Loads history and builds the element on a background task; only the first call starts
        /// one, later calls keep the existing task.
        /// </summary>
        public void StartElementCreationTask()
        {
            if (ElementTask == null)
            {
                var factory = Task.Factory;
                var computeElementTask = factory.StartNew(() =>
                {
                    LoadFromDB();
                    return new CalculatorElement(this);
                });

                ElementTask = computeElementTask;
            }
        }

        /// <summary>
        /// Without a started task the element is built synchronously here; otherwise this blocks
        /// until the background load and build finish, and a fault in that task surfaces from Wait.
        /// </summary>
        protected override IElement CreateElement()
        {
            var elementTask = ElementTask;
            if (elementTask == null)
            {
                return new CalculatorElement(this);
            }
            else
            {
                elementTask.Wait();
                var toReturn = elementTask.Result;
                return toReturn;
            }
        }

        public void CreateDisplayHistoryContext()
        {
            History = new DisplayHistoryContext(this);
        }

        public void RegisterHistoryCallback(Action<IGetDisplay<ManagedListWithUpdates<IListItem>>> setHistoryList)
        {
            History.HistoryStore.NotifyDisplay = setHistoryList;
        }

        #region History

        public CalculatorHistoryGenericPropertyStore DisplayHistory
        {
            get { return History.HistoryStore; }
            set { History.HistoryStore = value; }
        }

        public DisplayHistoryContext History { get; private set; }

        #endregion History

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.Calculator;
        }

        public override bool CanHaveAd()
        {
            return true;
        }

        public override bool IsBookmark() { return true; }

        #region Save/Load stuff

        const string HistoryStoreKey = "CalculatorHistory";

        /// <summary>
        /// Saves 500 ms later on a thread-pool continuation, so the caller returns at once and any
        /// exception stays on that continuation.
        /// </summary>
        public void SaveToDB()
        {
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

        /// <summary>
        /// A null payload means nothing was stored, and the current history is kept. Invalid
        /// entries are dropped before the decoded store replaces it.
        /// </summary>
        public void LoadFromDB(string encodedHistory)
        {
            if (encodedHistory != null)
            {
                var decodedHistory = JsonConvertAdditions.DeserializeExpressionObject<CalculatorHistoryGenericPropertyStore>(encodedHistory);
                decodedHistory.ClearInvalid();

                DisplayHistory = decodedHistory as CalculatorHistoryGenericPropertyStore;
            }
        }

        public void LoadFromDB()
        {
            const string key = HistoryStoreKey;
            var table = SQLiteTables.GetMiscTable();
            // Returns null when the key is absent, which LoadFromDB(string) treats as nothing to
            // load.
            string unsafeEncodedHistory = table.TryGetPayloadForKey(key);

            LoadFromDB(unsafeEncodedHistory);
        }

        #endregion Save/Load stuff
    }
}
