/*
 * Adds one operation to the native list and scrollable element contracts: setting the on-screen
 * selection from a list scroll model.
 */
using System.Diagnostics.Contracts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
    public interface IAndroidListElement : INativeListElement, IScrollableNativeElement
    {
        void SetFrontEndSelectionFromScrollModel(ListViewScrollModel scrollModel);
    }
}
