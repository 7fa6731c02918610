/*
 * Owns a content view and exposes its frame and screen context.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
    public interface IContextAndViewOwner<TView> : IGetFrame, IGetScreenContext
    {
        TView ContentView { get; set; }
    }
}
