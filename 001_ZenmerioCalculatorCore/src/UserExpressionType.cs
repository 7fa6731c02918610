namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// How a user expression is shown: as a graph, as a list, as a stat plot guess, or in a notepad.
    /// </summary>
    internal enum UserExpressionDisplayType
    {
        Graph,
        List,
        StatPlotGuess,
        Notepad
    }

    /// <summary>
    /// Kind of a user expression; None marks an expression of no kind.
    /// </summary>
    public enum UserExpressionType
    {
        Function,
        Polar,
        Parametric,
        Complex_Parametric,
        Implicit_Function,
        Inequality,
        Guess_My_Function_Game,
        None,
        Constants
    }
}
