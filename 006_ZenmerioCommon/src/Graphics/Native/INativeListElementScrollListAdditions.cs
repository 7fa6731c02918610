/*
 * Brings a native scroll list in line with its list view model. When the version numbers match and
 * neither a clear nor a forced rebuild is requested, it updates piecemeal: deleted rows come off
 * the top, pending changes are applied, and cells are appended for added items. Otherwise it
 * applies the changes and rebuilds every row. Either way it then stores the model's version.
 */
namespace Zenmerio.Common.Graphics.Native {
    using System;

    using Collections;

    using ListView;

    public static class INativeListElementScrollListAdditions {
        public static void Reload(this INativeScrollListElement scrollList, bool forceFromScratch = false) {
            var listViewModel = scrollList.GetListViewModel();
            var managedList = listViewModel.GetCellsWithUpdates();
            var iParentVersion = scrollList.VersionNumber;
            var iModelVersion = listViewModel.GetVersionNumber();
            var unchanged = iParentVersion == iModelVersion;
            var updateInfo = managedList.PendingChanges;
            var clearFirst = managedList.PendingChanges.ClearFirst;
            if (unchanged && !clearFirst && !forceFromScratch) {
                // Do it piecemeal.
                var removeFromTop = updateInfo.NDeletes;
                scrollList.RemoveTopNRows(removeFromTop);
                var adds = managedList.PendingChanges.Adds.Count;
                managedList.ApplyChanges(true);
                var availableWidth = listViewModel.Arranged.Width;
                var newCount = listViewModel.Count;
                // The add count is capped by the new cell count; 2 adds into 10 cells append cells
                // 8 and 9.
                var nToAdd = Math.Min(adds, newCount);
                if (nToAdd > 0) {
                    for (int i = newCount - nToAdd; i < newCount; i++) {
                        scrollList.AddCell(listViewModel, i, availableWidth);
                    }
                }
            } else {
                listViewModel.ApplyChanges(true);
                scrollList.RemoveAllRows();
                scrollList.CreateChildren(true);
            }
            scrollList.VersionNumber = listViewModel.GetVersionNumber();
        }
    }
}
