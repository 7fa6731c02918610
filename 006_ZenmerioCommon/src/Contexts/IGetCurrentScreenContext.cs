/*
 * Supplies the screen context currently in effect.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IGetCurrentScreenContext
    {
        IScreenContext DoGetCurrentScreenContext();
    }
}
