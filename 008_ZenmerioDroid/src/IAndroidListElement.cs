using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Droid
{
    /// <summary>
    /// Adds model-driven selection to the shared native list contract.
    /// </summary>
    public interface IAndroidListElement : INativeListElement
    {
        void SetFrontEndSelectionFromScrollModel(Common.Graphics.ListView.ListViewScrollModel scrollModel);

        /// <summary>
        /// Rebuilds the rows from the model; from scratch drops the rows already built.
        /// </summary>
        void NativeReload(bool forceFromScratch);
    }
}
