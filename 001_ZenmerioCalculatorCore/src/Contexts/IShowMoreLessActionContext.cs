using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// A screen whose more and less keys show a larger or smaller keyboard.
    /// </summary>
    public interface IShowMoreLessActionContext : IActionContext
    {
        bool ShowMore(bool more);
    }
}
