using System;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Droid
{
    public static class ListViewAdditions
    {
        /// <summary>
        /// Only rows with a valid item ID are clicked. Any exception from the click is noted
        /// and not rethrown.
        /// </summary>
        public static void PerformItemClick(this ListView view, int position)
        {
            var id = view.GetItemIdAtPosition(position);
            if (id != AdapterView.InvalidRowId) {
				try {
					view.PerformItemClick(view, position, id);
				}catch(Exception e) {
					CommonDebug.NoteException (e);
				}
            }
        }

        /// <summary>
        /// Clears choices, then unchecks each index up to the current count.
        /// </summary>
        static void ClearSelectionPostAction(this ListView view)
        {
            int itemCount = view.Count;
            view.ClearChoices();
            for (int i = 0; i < itemCount; i++)
            {
                view.SetItemChecked(i, false);
            }

        }


        /// <summary>
        /// Android makes no guarantees that the view hierarchy will be rebuilt during ClearChoices,
        /// and that can lead to null item errors.
        /// </summary>
        public static void ClearSelection(this ListView view)
        {
            // Posting defers the clear until after the current message has been handled.
            view.Post(() => {
                view.ClearSelectionPostAction();
            });
        }
    }

}
