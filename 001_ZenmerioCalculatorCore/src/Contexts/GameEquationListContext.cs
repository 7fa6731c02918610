/*
 * Runs the guess-my-function game on top of the equation list screen, using the game state kept in
 * the expression store. A turn starts as soon as the context is constructed, and guesses are
 * checked again each time the screen resumes. While a guess is in progress, the new-function
 * button gives up instead. The left button opens the game settings screen.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.ListView;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// "Guess my function" game with favorites
    /// </summary>

    public class GameEquationListContext : EquationListContext
    {
        /// <summary>
        /// Read through the expression store on every access; this context has no game state field
        /// of its own.
        /// </summary>
        public GuessMyFunctionGameState GameState { get { return GetExpressionStore().GameState; } }

        #region ButtonState

        /// <summary>
        /// 6/14/16: self-guessing => gives up
        /// </summary>
        public NewFunctionButtonState GetButtonState()
        {
            // Only the guessing turn state maps to GiveUp; every other state shows NewFunction.
            var turnState = GameState.TurnState;
            switch (turnState)
            {
                case GuessMyFunctionGameState.TurnStateType.Guessing:
                    return NewFunctionButtonState.GiveUp;
                default:
                    return NewFunctionButtonState.NewFunction;
            }
        }


        #endregion

        #region IsGame
        public override bool IsGame()
        {
            return true;
        }
        #endregion

        #region ListViewModel

        public override IListViewModelFactory GetListViewModelFactory()
        {
            return CalculatorListViewModelFactories.Game;
        }


        #endregion

        #region GiveUp
        public void GiveUp()
        {
            // Uses the same handler as the new-function button, then invalidates the frames of the
            // whole content element tree.
            this.GameState.NewFunctionButtonPressed(this);
            Invalidate();
        }
        #endregion
        #region Invalidate


        public void Invalidate()
        {
            this.GetContentElement().InvalidateAllTree(InvalidationType.Frame);
        }

        #endregion



        #region Constructor

        public GameEquationListContext(IGetWindowModel model)
            : base(model)
        {
            // Runs after the base constructor, so the base list context is set up before the first
            // turn starts.
            StartGame();
        }

        public void StartGame()
        {
            GameState.StartTurn(this);
        }
        #endregion

        #region RightButtonBar
        public override void LeftButtonPressed()
        {
            var screenContext = new GameSettingsContext(GameState);
            this.Push(screenContext);
        }

        #endregion

        #region IScreenContext

        #region OnResume
        public override void OnResume()
        {
            base.OnResume();
            // The base resume runs first, then the current guesses are checked through the game
            // state.
            this.GameState.CheckCurrentGuesses(this);
        }

        #endregion

        #endregion
    }
}
