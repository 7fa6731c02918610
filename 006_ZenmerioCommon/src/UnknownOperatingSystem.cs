using System;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
    /// <summary>
    /// Like OperatingSystemImplementation, but NOT redefined in a particular EditorContext's platform-specific subclass of EditorContext.
    /// This allows it to used for generic things that don't require too much (such as PolyCalculator drawing)
    /// </summary>
    public class UnknownOperatingSystem : WJOperatingSystem
    {
        public UnknownOperatingSystem() : base()
        {
        }

        public override bool FrontEndHandlesCellSelection(Graphics.ListView.IListViewModel model)
        {
            return false;
        }
    }
}
