using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// A screen whose delete key menu offers to bring back deleted content.
    /// </summary>
    public interface IUndeletionContext : IScreenContext, IUndeletion
    {
    }
}
