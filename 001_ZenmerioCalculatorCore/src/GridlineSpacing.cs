namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Relative gridline spacing; Close draws more lines than Far, None draws none.
    /// </summary>
    public enum GridlineSpacing { Close, Far, None};
}
