using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Tabs
{
    /// <summary>
    /// The stack of screens of one tab.
    /// </summary>
    public interface ITabContextStack : IGetTab, IContextStack
    {
    }
}
