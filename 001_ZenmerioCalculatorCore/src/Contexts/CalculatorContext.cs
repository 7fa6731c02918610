using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Json;
using Zenmerio.Calculator.Core.Menus;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.UserData;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal partial class CalculatorContext : EditableExpressionContext, ISaveLoad, IClearAllActionContext, IUndeletionContext, IUndeletion
    {
        /// <summary>
        /// The key of the history in the "Calculator" table (PeekContext reads the same key).
        /// </summary>
        public const string HistoryKey = "History";

        /// <summary>
        /// Set once the first element has been asked for, by the creation task or by CreateElement.
        /// </summary>
        private bool HaveCreatedElement { get; set; }

        public static CalculatorContext New(IGetWindowModel getStore)
        {
            CalculatorContext result = new CalculatorContext(getStore);
            result.Initialize();
            return result;
        }

        protected override void Initialize()
        {
            base.Initialize();
            HelpManager.AddTypingIntro();
            CreateDisplayHistoryContext();
            SetupNotifications();
    }

        public override ICalculatorBindingTable GetCalculatorBindingTable()
        {
            return CalculatorBindingTables.Calculator;
        }

        public override Color GetBackgroundColor()
        {
            return Color.Black;
        }

        private KeyValueTable GetCalculatorTable()
        {
            // All calculator history is saved to and loaded from this one table, under HistoryKey.
            return this.GetKeyValueTableNamed("Calculator", true);
        }

        public override bool ShouldRecreateOnPurchase()
        {
            return true;
        }

        public override BarPositioningStrategy GetAdPositioningStrategy()
        {
            return BarPositioningStrategies.OppositeTabBarMobileOnly();
        }

        public override void OnPause()
        {
            base.OnPause();

        }

        public void ClearAll()
        {
            var expr = GetCurrentExpression();
            // The expression is cleared and the history emptied before Notify, so observers see
            // both changes at once.
            expr.Value.Clear();
            History.HistoryStore.ClearAll(true);
            expr.Notify();
        }

        protected CalculatorContext(IGetWindowModel store)
            : base(store)
        {
        }

        private void SetupNotifications()
        {
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.SettingsChanged, delegate (Notification n)
            {
                // Only settings changes from a context sharing this window model trigger a reload;
                // notifications from other windows are ignored.
                if (this.GeneralizedSharesWindowModelWith(n.Sender))
                {
                    ReloadWhenPossible();
                }
            });
        }

        public override bool Reload()
        {
            // The current display entry is reset before the base reload, so the reload starts from
            // a fresh current entry.
            DisplayHistory.GetDisplay().ResetCurrent();
            return base.Reload();
        }

        private CalculatorElement CreateCalculatorElement()
        {
            CalculatorElement result = new CalculatorElement(null, this);
            return result;
        }

        /// <summary>
        /// Working only with the fields in this class, starts a task to create the first element.
        /// </summary>
        /// invariant:
        ///     if any precondition fails, it returns false and changes nothing
        ///     if it returns true and changes fields, then it maintains invariants when all tasks are done
        /// preconditions:
        ///     ElementTask == null
        ///     HaveCreatedElement == false
        /// (defining the fields here is useful, eg, for reentrancy concerns)
        /// postconditions:
        ///      return value says whether it started a task and changed fields
        ///      it will load data from DB in a different thread
        ///      ElementTask != null
        ///      HaveCreatedElement = true
        /// 
        public bool StartFirstElementCreationTask()
        {
            bool result = false;
            // Both checks keep a second call from starting another load: HaveCreatedElement is set
            // before the task starts, and CreateElement sets it too when no task exists.
            if (this.ElementTask == null && this.HaveCreatedElement == false)
            {
                result = true;
                this.HaveCreatedElement = true;
                var task = Task.Factory.StartNew<CalculatorElement>(delegate ()
                {
                    try
                    {
                        this.LoadFromDB();
                        return this.CreateCalculatorElement();
                    }
                    catch
                    {
                        // If loading fails, stored history is cleared and a fresh element is still
                        // returned, so CreateElement always gets a result from the task.
                        History.HistoryStore.ClearAll(false);
                        return this.CreateCalculatorElement();
                    }
                });
                this.ElementTask = task;
            }
            return result;
        }

        public void ReloadFromDB()
        {
            // Only reloads once first element creation has been consumed; while ElementTask is
            // pending, that task's own load is still under way.
            if (this.ElementTask == null)
            {
                this.LoadFromDB();
                this.ReloadWhenPossible();
            }
        }

        protected override IElement CreateElement()
        {
            var task = ElementTask;
            IElement result;
            if (task == null)
            {
                HaveCreatedElement = true;
                result = CreateCalculatorElement();
            }
            else
            {
                // This blocks the caller until the background load and element creation finish;
                // ElementTask is then cleared so a later call builds a new element directly.
                task.Wait();
                result = task.Result;
                ElementTask = null;
            }
            return result;
        }

        // Normally one doesn't create both elements and context.
        // But here there's already an element created before the context
        // and there can be cross references between the two
        public void CreateDisplayHistoryContext()
        {
            History = new DisplayHistoryViewModel(this);
        }

        public CalculatorHistoryGenericPropertyStore DisplayHistory
        {
            get
            {
                return History.HistoryStore;
            }
            set
            {
                History.HistoryStore = value;
            }
        }

        public override bool CanUpdatePiKey()
        {
            return true;
        }

        public override bool IsBookmark()
        {
            return true;
        }

        public void SaveToTable()
        {
            var op = DictionaryOperations.Save(GetCalculatorTable());
            PerformHistoryOperation(op);
        }

        public void LogState()
        {
            CommonDebug.LogColored(5, this, DisplayHistory, "entries", DisplayHistory.Value, DisplayHistory.Value.Count);
        }

        private List<CalculatorHistoryEntry> PerformHistoryOperation(DictionaryOperation op)
        {
            // A load starts from an empty list so stored entries are not mixed with the ones
            // shown; a save works on a copy of the displayed entries.
            var entries = op.IsLoad() ? new List<CalculatorHistoryEntry>() : DisplayHistory.Value.ToList();
            var converter = ExpressionAttributeConverters.HistoryEntry;
            return op.PerformArrayList(entries, entry => converter.ToAttribute(entry), (dict, i) => dict.Accept(converter), HistoryKey);
        }

        protected List<CalculatorHistoryEntry> LoadHistory()
        {
            var op = DictionaryOperations.Load(GetCalculatorTable());
            var loadedEntries = PerformHistoryOperation(op);
            // Developer options switch on only when at least two loaded history entries display
            // exactly this expression; one such entry is not enough, and the flag is only ever set
            // here, never cleared.
            if (loadedEntries.Count(e => e.Expression.GetDisplayString() == "666//0") >= 2)
            {
                GlobalCalculatorSettings.G.DeveloperOptionsEnabled = true;
            }

            return loadedEntries;
        }

        private void HandleLoadCompletion(List<CalculatorHistoryEntry> existingEntries, List<CalculatorHistoryEntry> loadedEntries)
        {
            // Loaded entries go in front of anything added since startup, so older stored history
            // stays above entries typed while the load was running.
            existingEntries.InsertRange(0, loadedEntries);
            TipHistoryEntries.CheckStartupForTipCell(this.DisplayHistory, this);
        }

        /// <summary>
        /// Work parked by a background task until the main thread can run it.
        /// </summary>
        public Action<CalculatorContext> MainThreadAction { get; set; }

        public void HandleMainThreadAction()
        {
            if (this.MainThreadAction != null)
            {
                this.MainThreadAction(this);
                this.MainThreadAction = null;
            }
        }

        public virtual void LoadFromDB()
        {
            try
            {
                // On the main thread with the window's store already read (as the window is made),
                // the history loads at once, so the calculator never shows or saves it before then.
                if (CalculatorThreadInfo.IsMainThread() && this.GetStoreViaWM().CanGetTablesOnMainThread())
                {
                    this.HandleLoadCompletion(DisplayHistory.Value, this.LoadHistory());
                    DisplayHistory.ForceUpdate(true, this);
                    return;
                }
                var load = Task.Factory.StartNew<List<CalculatorHistoryEntry>>(() => this.LoadHistory());
                //this continuation will be done by whatever thread it can, so we're not guaranteed that it will be done on main thread
                //on iOS main thread we want to use an update mechanism so we can later Reload the active page to see the update
                load.ContinueWith(t => 
                {
                    var entries = load.Result;
                    // The list is captured before switching threads, so the loaded entries go into
                    // the list that was current when loading finished, even if DisplayHistory is
                    // replaced in between.
                    var existingEntries = DisplayHistory.Value;
                    // When the action can't run on the main thread now, it is parked in
                    // MainThreadAction and runs later through HandleMainThreadAction, which also
                    // passes false to ForceUpdate instead of true.
                    if (!this.PerformOnMainThread(() => 
                    {
                        this.HandleLoadCompletion(existingEntries, entries);
                        DisplayHistory.ForceUpdate(true, this);
                    }, false))
                    {
                        this.MainThreadAction = cc =>
                        {
                            cc.HandleLoadCompletion(existingEntries, entries);
                            DisplayHistory.ForceUpdate(false, this);
                        };
                    }
                });
            }
            catch (Exception e)
            {
                // Any exception thrown while starting the load is logged and ignored, so
                // LoadFromDB itself never throws.
                this.GetNativeObject();
                e.LogAndIgnore();
            }
        }

        protected override string GetEnterKeypressHelpText()
        {
            return "right paren if needed; otherwise evaluate";
        }

        public override ResizeHandlingType GetResizeHandling(SizeF oldSize, SizeF newSize)
        {
            return ResizeHandlingTypes.MoveStuffIfAddingOrRemovingBar(oldSize, newSize);
        }

        public override IRightParenKeyUpdater GetRightParenKeyUpdater()
        {
            return RightParenKeyUpdaters.Calculator;
        }

        public override IGenericCommand GetEnterKeypressCommand()
        {
            return CalculatorCommands.EvaluateOrInsertCloseParen();
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            if (tryHard)
            {
                return TitleBarInfos.FromTitles(PlatformApp.Current.GetCapitalizedAppName());
            }
            else
            {
                // Ugh. Hack because we don't know our title yet, and we can't return a dummy "Calculator"
                // because then we'll be irreversibly stuck with it. Return null to leave the original title intact.
                return null;
            }
        }

        public IEnumerable<ICommonMenuItem> GetUndeletionMenuItems()
        {
            var deleted = GetDeletedHistoryEntries();
            switch (deleted.Count)
            {
                case 0:
                    yield break;
                case 1:
                    yield return CalculatorMenuItems.RestoreHistoryEntry(deleted[0], this);
                    break;
                default:
                    // With two or more deleted entries, at most the last three get their own
                    // restore item, e.g. with 5 deleted, indices 2, 3 and 4, followed by one item
                    // that restores all 5.
                    for (int i = Math.Max(0, deleted.Count - 3); i < deleted.Count; i++)
                    {
                        yield return CalculatorMenuItems.RestoreHistoryEntry(deleted[i], this);
                    }
                    yield return CalculatorMenuItems.RestoreAllHistoryEntries(deleted, this);
                    break;
            }
        }

        private List<CalculatorHistoryEntry> GetDeletedHistoryEntries()
        {
            return History.HistoryStore.GetDeletedEntries();
        }
    }
}
