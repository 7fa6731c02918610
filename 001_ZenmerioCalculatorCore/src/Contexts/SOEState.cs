namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// What the system of equations screen shows: the coefficients being edited, or the solution of
    /// the last solve below them.
    /// </summary>
    public enum SOEState
    {
        Editing,
        ShowingSolutionOnly
    }
}
