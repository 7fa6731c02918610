using System;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Keeps a member that the Xamarin linker would strip because no code reads it directly (the
    /// linker knows the attribute by its name).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}
