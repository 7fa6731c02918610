#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Which sort of thing the user intends to specify in the equations tab.
    /// </summary>
    public enum EquationsTabModeEnum
    { Function, Parametric, ImplicitFunctions, GuessMyFunctionGame, Inequalities, ComplexParametric, MyContstants, Stats, Polar };
}
