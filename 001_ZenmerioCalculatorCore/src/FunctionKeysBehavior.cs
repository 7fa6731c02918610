#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Whether sin( pushes a new context or shows a menu
    /// </summary>
    public enum FunctionKeysBehavior { PushContext, ShowMenu };
}
