/*
 * Defines four gridline spacing choices: Close, Far, Automatic, or None.
 */
namespace Zenmerio.Calculator.Core
{
    public enum GridlineSpacing { Close, Far, Automatic, None };
}
