/*
 * Resource paths of the text files the Guess My Function game reads, written as dotted resource
 * names.
 */
namespace Zenmerio.Calculator.Core.Expressions.Equations
{
	/**
	 * Static items for GuessMyFunction game.
	 */
	public static class GuessMyFunctionGameStatics
	{
		public const string FunctionGeneratorFilePath = "Resources.GuessMyFunctionGame.FunctionGenerators.txt";
		public const string RandomDoublesFilePath = "Resources.GuessMyFunctionGame.RandomDoubles.txt";
	}
}
