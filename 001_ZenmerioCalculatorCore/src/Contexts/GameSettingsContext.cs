/*
 * Shows the game options as two rows, Functions and History, each pushing its own screen when
 * tapped. The target screens are built by callbacks only at tap time, from the game state taken
 * from the window model in the constructor. Functions opens a multi-pick of the possible function
 * levels, named by the pattern generator. History lists the past turns.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Maths;
using static Zenmerio.Calculator.Core.Maths.GuessMyFunctionGame.PatternExpressionGenerators;

namespace Zenmerio.Calculator.Core.Contexts
{
    class GameSettingsContext : AbstractCalculatorSettingsScreenContext
    {

        #region Constructor
        public GameSettingsContext(IGetWindowModel window)
            : base(window)
        {
            this.GameState = window.GetGameStateViaWM();
        }

        public GuessMyFunctionGameState GameState { get; set; }

        //FunctionsContext view of contexts.
        private Func<IScreenContext> FunctionsContextGetter()
        {
            // The returned callback reads GameState when it runs, so a later change to the
            // property is picked up; the level collection is passed straight to the multi-pick
            // model.
            return () =>
            {
                var vs = GameState.NextFunctionPossibleLevels;
                var ds = Generator.GetLevelNames();
                var title = "Function Levels";
                var model = new Zenmerio.Common.ListPick.ListMultiPickContext(new Zenmerio.Common.ListPick.ListMultiPickModel(vs, title, ds, "Need title"));
                return model;
            };
        }

        #endregion

        #region FunctionsListItem
        Zenmerio.Common.Graphics.ListView.IListItem GetFunctionsListItem()
        {
            var callback = this.FunctionsContextGetter();
            return ListItems.PushContext("Functions", callback);
        }
        #endregion


        #region HistoryListItem

        Func<IScreenContext> HistoryContextGetter()
        {
            // The history screen gets the turn history list as read at tap time.
            return () => new GuessMyFunctionGameHistoryContext(GameState.TurnHistoryList);
        }

        #endregion

        #region HistoryListItem

        public IListItem GetHistoryListItem()
        {
            var callback = this.HistoryContextGetter();
            return ListItems.PushContext("History", callback);
        }
        #endregion

        #region IListScreenContext

        /// <summary>
        /// Rows are built again on each call, always Functions first, then History.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var FunctionsListItem = this.GetFunctionsListItem();
            var HistoryListItem = this.GetHistoryListItem();
            return new List<IListItem>() { FunctionsListItem, HistoryListItem };
        }


        #endregion

        #region ITitleBarScreenContext

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            // Gives a full title and a shorter one.
            return TitleBarInfos.FromTitles("Game options", "Options");
        }

        #endregion
    }

    
}
