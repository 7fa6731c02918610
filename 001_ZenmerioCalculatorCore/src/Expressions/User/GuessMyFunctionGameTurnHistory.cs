/*
 * Records one turn of the guess-my-function game: the hidden expression, the number of guesses it
 * took, and the level reached. Json.NET writes only the three opted-in properties.
 * DoPerformOperation passes each property through the DictionaryOperation under a key taken from
 * the property's own name, with defaults of an empty string, -1 and 0.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.Core.Expressions.User
{
    [JsonObject(MemberSerialization.OptIn, IsReference = true, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.Auto)]
    public class GuessMyFunctionGameTurnHistory : DictionaryOperationTarget
    {
        public const string MysteryExpressionKey = nameof(MysteryExpression);
        public const string GuessesToSolveKey = nameof(GuessesToSolve);
        public const string LevelKey = nameof(Level);

        protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
        {
            MysteryExpression = op.PerformString(MysteryExpression, MysteryExpressionKey, () => "");
            GuessesToSolve = op.PerformInt(GuessesToSolve, GuessesToSolveKey, -1);
            Level = op.PerformInt(Level, LevelKey, 0);
        }

        [JsonProperty]
        public string MysteryExpression { get; set; }

        [JsonProperty]
        public int GuessesToSolve { get; set; }

        /// <summary>
        /// -1 marks an unsolved turn, the same value DoPerformOperation supplies as the default, so
        /// a turn recorded with 0 guesses still counts as guessed.
        /// </summary>
        public bool Guessed => GuessesToSolve != -1;

        [JsonProperty]
        public int Level { get; set; }

        [JsonConstructor]
        public GuessMyFunctionGameTurnHistory() { }

        public GuessMyFunctionGameTurnHistory(string mysteryExpression, int guessesToSolve, int level)
        {
            MysteryExpression = mysteryExpression;
            GuessesToSolve = guessesToSolve;
            Level = level;
        }
    }
}
