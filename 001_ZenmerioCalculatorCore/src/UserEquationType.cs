/*
 * Kinds of user equation, from Y to Matrix, with None first.
 */
namespace Zenmerio.Calculator.Core
{
	public enum UserEquationType
	{
		None,
		Y,
		Polar,
		ParametricX,
		ParametricY,
		Implicit_Function,
		Inequality,
		GuessMyFunctionGame,
		Constant,
		Matrix
	}
}
