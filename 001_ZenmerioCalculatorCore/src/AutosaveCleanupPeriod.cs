#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// How long after the most recent modification an autosaved file is deleted.
    /// </summary>
    public enum AutosaveCleanupPeriod { OneDay, OneWeek, TwoWeeks, OneMonth, ThreeMonths, OneYear }
}
