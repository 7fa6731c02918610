/*
 * Two states the calculator's E key can be switched between.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public enum EKeyState
    {
        EE,
		EPRG,
	}
}
