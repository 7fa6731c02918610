/*
 * Defines three constant expressions: Empty, Zero and One, valued 0, 1, 2.
 */
namespace Zenmerio.Calculator.Core
{
    public enum ConstantExpression { Empty, Zero, One}
}
