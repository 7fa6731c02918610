/*
 * Lists the entries of one function list, such as constants, conversions, units or functions, and
 * inserts the chosen entry into the current expression. The list comes from a generator delegate
 * and is cached. Every read goes through MyFunctionList, which calls the generator again once the
 * cache has been cleared by a full reload on resume or by ClearCachedListViewModel. Rows are built
 * from the cached list, the list source and the current expression context, and the window model
 * is also reached through that context.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
  
    /// <summary>
    /// Screen context for function listss  (constants, conversions, units, and functions)
    /// </summary>
    class FunctionListContext : ActionListScreenContext, ISave, IGetWindowModel
    {
        #region ISave

        /// <summary>
        /// Saves settings through the window model only when SaveSettingsOnClose is set.
        /// </summary>
        public void SaveToTable()
        {
            if(this.SaveSettingsOnClose)
                this.SaveSettingsViaWM(false);
        }

        #endregion

        #region Constructor

        Func<FunctionList> _FunctionListGenerator { get; set; }

        FunctionList _CacheFunctionList;

        /// <summary>
        /// Calls the generator only when nothing is cached, so the list is built at most once
        /// between cache clears; with no generator the cache stays null.
        /// </summary>
        private void GenerateFunctionList()
        {
            if(_CacheFunctionList == null)
            if(_FunctionListGenerator != null)
                _CacheFunctionList = _FunctionListGenerator();
        }


        private FunctionList MyFunctionList
        {
            get
            {
                GenerateFunctionList();
                return _CacheFunctionList;
            }
        }

        public FunctionListSource MyFunctionListSource  {get; set;}

        #endregion

        #region ScreenContext: reset on resume if trig
        //reload type added 9/7/14 so that trig list updates on resume

        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            // A full reload makes UpdateModelOnResume drop the cached list; the other sources
            // reload nothing by default.
            if (this.MyFunctionListSource == FunctionListSource.TRIG)
                return ReloadType.Full;
            else
                return ReloadType.None;
        }
        
        #endregion

        #region ListScreenContext

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var source = this.MyFunctionListSource;
            var context = this.CurrentExpressionContext;

            var items = FunctionListViewModelFactory.GetListItems(MyFunctionList, context, source);

            return items;
        }

        #endregion

        #region TitleBar

        /// <summary>
        /// The title comes from the generated list; a list without a title raises ArgumentException
        /// instead of showing an empty bar.
        /// </summary>
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            var title = MyFunctionList.Title;
            if (title == null)
                throw new ArgumentException();
            return TitleBarInfos.FromTitles(title);
        }

        #endregion

        #region UpdateModelOnResume

        public override void UpdateModelOnResume()
        {
            // Clears the cache for Full or any reload type ordered above it, so the next read of
            // MyFunctionList calls the generator again.
            if (this.GetReloadTypeNextOrCurrentResume() >= ReloadType.Full)
            {
                _CacheFunctionList = null;
            }

            base.UpdateModelOnResume();
        }

        #endregion

        #region GetMajorReloadType

        public override ReloadType GetMajorReloadType()
        {
            return ReloadType.Full;
        }

        #endregion

        #region SelectItem

        /// <summary>
        /// Dropping the cached list here means a later read of MyFunctionList calls the generator
        /// again.
        /// </summary>
        protected override void ClearCachedListViewModel()
        {
            _CacheFunctionList = null;

            base.ClearCachedListViewModel();
        }

        /// <summary>
        /// Save the settings of this window when closing, e.g. when changing screens.
        /// </summary>
        public bool SaveSettingsOnClose { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// The generator is stored before the list is generated, so a list exists before the title
        /// or rows are first requested.
        /// </summary>
        public FunctionListContext(ICurrentExpressionContext currentExpressionContext, FunctionListSource listSource, Func<FunctionList> generator)
        {
            this.CurrentExpressionContext = currentExpressionContext;
            _FunctionListGenerator = generator;
            this.MyFunctionListSource = listSource;
            this.GenerateFunctionList();
        }
        #endregion

        public CalculatorWindowModel GetWindowModel()
        {
            return CurrentExpressionContext.GetWindowModel();
        }

        #region Commands

        public ICurrentExpressionContext CurrentExpressionContext { get; private set; }

        /// <summary>
        /// Only entries that carry a function insert their token text; every selection, inserting
        /// or not, is then passed to the base class.
        /// </summary>
        public override void SelectItem(IListItem selectedItem, Int32 position, object data = null)
        {
            if (selectedItem is FunctionListEntryWithFunction)
            {
                var localSelectedItem = (FunctionListEntryWithFunction)selectedItem;
                var tokenText = localSelectedItem.GetTokenText();

                InsertFunction(tokenText);
            }

            base.SelectItem(selectedItem, position, data);
        }

        void InsertFunction(String functionText)
        {
            // Inserts through a command that runs against the current expression context and
            // updates it, instead of editing the expression directly.
            var command = CalculatorCommands.ProgrammableInsert(functionText);
            command.ExecuteAndUpdate(CurrentExpressionContext);
        }

        #endregion
        
        #region Notifcation

        private void SendNotification(NotificationKey key, Object data = null)
        {
            // Posts the key through the default notification center, passing the current
            // expression context and the optional data with it.
            var post = WJNotificationCenter.DefaultCenter.Post(key, this.CurrentExpressionContext, data, false);
        }
        #endregion
    }
}
