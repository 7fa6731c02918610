using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// A screen that belongs to a calculator window and reaches its window model.
    /// </summary>
    public interface IWindowScreenContext : IScreenContext, IGetWindowModel
    {
    }
}
