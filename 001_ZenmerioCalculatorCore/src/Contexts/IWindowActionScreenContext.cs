using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// A window screen that also takes key and menu actions, so commands can run on it.
    /// </summary>
    public interface IWindowActionScreenContext : IWindowScreenContext, IActionScreenContext
    {
    }
}
