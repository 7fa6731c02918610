/*
 * Supplies the implementer's screen context.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
    public interface IGetScreenContext
    {
        IScreenContext GetScreenContext();
    }
}
