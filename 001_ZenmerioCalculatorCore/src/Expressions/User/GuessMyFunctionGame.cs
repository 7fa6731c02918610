/*
 * Holds the state of a game in which the player's expressions try to match a hidden, randomly
 * generated function. The game equations come from the expression store, reached through a weakly
 * held window model. Equation 0 is the mystery function and the rest are guesses. A turn begins
 * with StartTurn and ends through CheckCurrentGuesses or GiveUp. SaveTurnToHistory writes a
 * Succeeded or Failed turn to history once and marks it Recorded. The state is persisted both as
 * JSON and through DictionaryOperation.
 */
using System.Collections;

using static Zenmerio.Calculator.Core.Maths.GuessMyFunctionGame.PatternExpressionGenerators;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

using Newtonsoft.Json;

using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions.User
{
    using System;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

	/// <summary>
	/// Serialization is opt-in: only [JsonProperty] members are written, and IsReference keeps
	/// shared objects as references.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn, IsReference = true, ItemReferenceLoopHandling= ReferenceLoopHandling.Serialize, ItemTypeNameHandling= TypeNameHandling.Auto)]
    public class GuessMyFunctionGameState : DictionaryOperationTarget, IGetWindowModel
	{
		#region Constants

		public const string CurrentFunctionGuessesKey = "Guesses";

		public const string LevelsKey = "Levels";

		public const string CurrentLevelKey = "CurrentLevel";

		public const string TurnStateKey = "TurnState";

		public const string HistoryKey = "History";

		/// <summary>
		/// History holds at most this many entries, with the newest at index 0.
		/// </summary>
		public const int MaxTurns = 50;

		#endregion

		#region Serializables

		[JsonProperty]
		public List<string> CurrentFunctionGuesses { get; set; }

		[JsonProperty]
		public int CurrentFunctionLevel { get; set; }

		/// <summary>
		/// Passes guesses, levels, current level, turn state and history through the operation
		/// under fixed keys, in that order.
		/// </summary>
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
        {
            CurrentFunctionGuesses = op.PerformArrayList<string>(
                CurrentFunctionGuesses,
                str => str.Wrap(),
                (attr, i) => attr.PayloadString(),
                nameof(CurrentFunctionGuesses),
                attr => attr.IsNullOrEmptyStringAttribute());

            var levelsSerialized = NextFunctionPossibleLevels.GetLocalEncoding();

            var possibleLevelsSerialized = op.PerformString(levelsSerialized, LevelsKey, () => null);

            // A levels string that fails to decode, decodes to null or has no set bit is replaced
            // by DefaultLevels.
            var possibleLevelsBitArray = new BitArray(0);
            try
            {
                possibleLevelsBitArray = possibleLevelsSerialized.Decode();
            }
            catch { }
            if (possibleLevelsBitArray == null || possibleLevelsBitArray.FirstIndex(true) == -1)
            {
                // Default encoding lets you select any
                possibleLevelsBitArray = GuessMyFunctionGameStatics.DefaultLevels;
            }

            NextFunctionPossibleLevels = possibleLevelsBitArray;
            CurrentFunctionLevel = op.PerformInt(CurrentFunctionLevel, CurrentLevelKey, CurrentFunctionLevel);
            // The TurnState getter reports NoFunction while the mystery expression is empty, so
            // that value is what gets stored here.
            TurnState = (TurnStateType)op.PerformInt((int)TurnState, TurnStateKey, (int)TurnState);
            TurnHistoryList = op.PerformArrayList(
                TurnHistoryList,
                HistoryKey,
                () => new GuessMyFunctionGameTurnHistory());
        }

        /// <summary>
        /// JSON stores the level bits as a bool list; Replace makes deserialization pass a new list
        /// to the setter instead of filling the getter's list.
        /// </summary>
        [JsonProperty(ObjectCreationHandling= ObjectCreationHandling.Replace)]
        public List<bool> NextFunctionPossibleLevelsForSerialization
        {
            get
            {
                return NextFunctionPossibleLevels.ToBoolList();
            }

            set
            {
                var possibleLevelsBitArray = value.FromBoolList();

                NextFunctionPossibleLevels = possibleLevelsBitArray;
            }
        }

        public BitArray NextFunctionPossibleLevels { get; set; }

        [JsonProperty]
		public List<GuessMyFunctionGameTurnHistory> TurnHistoryList { get; set; }

		public enum GuessType
		{
			Incorrect,
			Correct,
			None
        }

		public enum TurnStateType
		{
			NoFunction,
			Guessing,
			Succeeded,
			Failed,
			Recorded,
        }

		/// <summary>
		/// Reports the stored state only when the mystery expression exists and is non-empty;
		/// otherwise it returns NoFunction.
		/// </summary>
		[JsonProperty]
		public TurnStateType TurnState
		{
			get
			{
				var expr = this.GetMysteryEquation().Expression;

			    return expr == null || expr.IsEmpty? TurnStateType.NoFunction : _TurnState;
			}

			set
			{
				if (value != _TurnState)
				{
					_TurnState = value;
				}
			}
		}

		private TurnStateType _TurnState { get; set; }

		#endregion

		#region Construction

		/// <summary>
		/// Keeps only a weak reference to the window model, so this state does not keep it alive.
		/// </summary>
		[JsonConstructor]
		public GuessMyFunctionGameState(IGetWindowModel store)
		{
			this.TurnHistoryList = new List<GuessMyFunctionGameTurnHistory>();
			this.TurnState = TurnStateType.NoFunction;
			this.CurrentFunctionGuesses = new List<string>();
			this.NextFunctionPossibleLevels = GuessMyFunctionGameStatics.DefaultLevels;
            _WindowModelReference = new WeakReference<CalculatorWindowModel>(store?.GetWindowModel());
		}
		#endregion

        private WeakReference<CalculatorWindowModel> _WindowModelReference {get;set;}

        public CalculatorWindowModel GetWindowModel()
        {
            return _WindowModelReference.TryGetTarget();
        }

        public UserExpressionStore GetExpressionStore()
        {
            return this.GetExpressionStoreViaWM();
        }

        public void SetWindowModel(CalculatorWindowModel store)
        {
            _WindowModelReference = WeakReferenceAdditions.CreateOrUpdate(store, _WindowModelReference);
        }

        private void ClearEquations()
        {
			foreach (var row in this.GetGameEquations())
			{
				row.Reset();
			}
		}

		public List<UserEquation> GetGameEquations()
        {
			return this.GetExpressionStore().GuessMyFunctionGameEquations;
		}

		/// <summary>
		/// Precondition: the game equation list is non-empty. An empty list hits a debug breakpoint
		/// and then fails at index 0.
		/// </summary>
		public UserEquation GetMysteryEquation()
        {
			var equations = this.GetGameEquations();
			if (equations.Count == 0)
			{
				CommonDebug.InvalidOperationBreakpoint();
			}

			var equation = equations[0];
			return equation;
		}

		/// <summary>
		/// Labels the generated expression with the mystery name and sets the drawing width to 1,
		/// then clones it into equation 0's existing expression.
		/// </summary>
		public void RandomizeFunctionToGuess(int level)
		{
            var newExpr = Generator.RandomExpression(level);

            var funcEquation = this.GetMysteryEquation();

			var expression = funcEquation.Expression;
			newExpr.AttributeDisplayString = GuessMyFunctionGameStatics.MysteryFunctionDisplayName;
            funcEquation.GraphDrawingWidthMultiplier = 1f;

			expression.BecomeClone(newExpr, false, true);
		}

		/// <summary>
		/// Saves any finished but unrecorded turn before the guesses and equations are cleared.
		/// </summary>
		public void StartTurn(IGetWindowModel store)
		{
			this.SaveTurnToHistory(store);

            this.CurrentFunctionGuesses.Clear();

			var level = this.GetRandomOrFixedLevel();

			this.CurrentFunctionLevel = level;

            // Clear all
			foreach (var equation in this.GetGameEquations())
			{
				equation.Reset();
			}

            this.RandomizeFunctionToGuess(level);

			this.TurnState = TurnStateType.Guessing;
		}

		public void GiveUp(IGetWindowModel store)
        {
			// Failed must be set before SaveTurnToHistory, because it records only Succeeded or
			// Failed turns.
			this.TurnState = TurnStateType.Failed;
			this.UnhideMysteryFunction();
			this.SaveTurnToHistory(store);
		}

		/// <summary>
		/// While guessing, the button gives up; in any other state it starts a new turn.
		/// </summary>
		public void NewFunctionButtonPressed(IGetWindowModel store)
        {
			switch (this.TurnState)
			{

				case TurnStateType.Guessing:
					this.GiveUp(store);
					break;
				default:
					this.StartTurn(store);
					break;
			}
		}

		public int MaximumLevel 
        {
            get
            {
                return 30;
            }
        }

		/// <summary>
		/// Guesses are deduplicated by display string, so entering x^2 twice counts as one guess.
		/// </summary>
		public void RecordGuess(TokenExpression expression)
		{
			var displayString = expression.GetDisplayString();

			var guesses = this.CurrentFunctionGuesses;

			var isDuplicate = false;
			foreach (var guess in guesses)
			{
				if (displayString == guess)
				{
					isDuplicate = true;
					break;
				}
			}

			if (!isDuplicate)
			{
				guesses.Add(displayString);
			}
		}

        // returns index of screen, -1 for no match.
		public int CheckCurrentGuesses(IGetWindowModel store)
        {
			var retval = -1;

            var currentTurnState = this.TurnState;

            var equations = this.GetGameEquations();

            // Assume mysteryEquation has an expression, since it's selected
            var mysteryEquation = this.GetMysteryEquation();

			var count = equations.Count;
			// Starts at 1 because equation 0 is the mystery function.
			for (var i = 1; i < count; ++i)
			{
				var hisEquation = equations[i];
				var hisExpression = hisEquation.Expression;

				// Skip empty expressions
				if (hisExpression.IsEmpty)
				{
					continue;
				}

				this.RecordGuess(hisExpression);

				var valuesAppearToBeEqual = false;
				var valuesAppearEqual = TokenExpressionValueEqualityTester.ValuesAppearToBeEqual(
					this, mysteryEquation, hisEquation, out valuesAppearToBeEqual);

				// If the tester returns true with its out flag set and the mystery is still
				// hidden, the label becomes the Cheater text and the loop stops with no match.
				// Once the label has changed, such guesses are skipped.
				if (valuesAppearEqual)
				{
					if (valuesAppearToBeEqual)
					{
						if (mysteryEquation.Expression.AttributeDisplayString == GuessMyFunctionGameStatics.MysteryFunctionDisplayName)
						{
							mysteryEquation.Expression.AttributeDisplayString = GuessMyFunctionGameStatics.Cheater;
							break;
						}
						else
						{
							continue;
						}
					}

					retval = i;

					// Only a Guessing turn becomes Succeeded; in any other state the matching
					// index is still returned.
					if (currentTurnState == TurnStateType.Guessing)
					{
						currentTurnState = TurnStateType.Succeeded;
						this.TurnState = currentTurnState;
						break;
					}

					break;
				}
			}

			// Runs on every check but records only a Succeeded or Failed turn.
			this.SaveTurnToHistory(store);

			return retval;
		}

		public void SaveTurnToHistory(IGetWindowModel window)
        {
			var currentTurnState = this.TurnState;

			switch (currentTurnState)
			{
				case TurnStateType.Succeeded:
				case TurnStateType.Failed:
					{

                        // -1 marks a failed turn in place of a guess count.
                        var numberGuesses = currentTurnState == TurnStateType.Succeeded
                                            ? CurrentFunctionGuesses.Count
                                            : -1;

						var level = CurrentFunctionLevel;

                        var mysteryExpression = this.GetMysteryEquation().Expression;

                        var trimmed = mysteryExpression.GetDisplayStringWithoutTopLevelAttributes();

						var entry = new GuessMyFunctionGameTurnHistory(trimmed, numberGuesses, level);

						var historyList = this.TurnHistoryList;
                        historyList.Insert(0, entry);
						var maxEntries = MaxTurns;
                        // With 50 entries stored, a new insert makes 51 and the oldest entry, at
                        // index 50, is removed.
                        while (historyList.Count > maxEntries)
                        {
                            historyList.RemoveAt(maxEntries);
                        }

						// Recorded stops later calls from adding the same turn again.
						this.TurnState = TurnStateType.Recorded;

						this.UnhideMysteryFunction();
						this.GetExpressionStore().SaveGuessMyFunctionGameState();
                        window.SaveAllTablesViaWM();
                        break;
					}
			}
		}

		public int GetRandomOrFixedLevel()
        {
			var levels = this.NextFunctionPossibleLevels;

			var level = levels.RandomOnIndex();

			return level;
		}

		/// <summary>
		/// Clears the hidden label and sets the drawing width to 2, up from the 1 used while
		/// hidden.
		/// </summary>
		public void UnhideMysteryFunction()
        {
            var equation = this.GetMysteryEquation();

			equation.Expression.AttributeDisplayString = null;
			equation.GraphDrawingWidthMultiplier = 2f;
		}
	}

	static class GuessMyFunctionGameStatics
	{
		public const string FunctionGeneratorFilePath = "GuessMyFunctionGame.FunctionGenerators.txt";

		public const string RandomDoublesFilePath = "GuessMyFunctionGame.RandomDoubles.txt";

		public const string DefaultLevelsString = "0-6 8-10 12-14 16";

		public const string MysteryFunctionDisplayName = "Mystery function";

		public const string Cheater = "Nice try";

        /// <summary>
        /// True for either label that RandomizeFunctionToGuess or CheckCurrentGuesses puts on the
        /// mystery function.
        /// </summary>
        public static bool IsMysteryFunctionString(this string str)
        {
            return str == MysteryFunctionDisplayName || str == Cheater;
        }

        /// <summary>
        /// Decoded once when the class initializes; the constructor uses it, and DoPerformOperation
        /// falls back to it.
        /// </summary>
        public static BitArray DefaultLevels = DefaultLevelsString.Decode();
    }
}
