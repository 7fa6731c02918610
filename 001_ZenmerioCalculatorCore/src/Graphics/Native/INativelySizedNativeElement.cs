using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// Native element whose size comes from its platform content rather than from the layout.
    /// </summary>
    public interface INativelySizedNativeElement : INativeElement
    {
        /// <summary>
        /// Gets the size that the native view recommends.  This may be an exact size (from an image), a minium size (from a label or switch),
        /// or effectively a minimum size (from a slider).
        /// </summary>
        SizeF GetNativeSize();
    }
}
