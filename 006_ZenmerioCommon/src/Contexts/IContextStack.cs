/*
 * Reloads a screen context under a tab title and exposes the root.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IContextStack
    {
        void HandleReload(IScreenContext context, string tabTitle);
        IScreenContext GetRootContext();
    }
}
