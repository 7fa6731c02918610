/*
 * ListView helpers: one simulates an item click at a position, and the other clears all checked
 * choices on a later UI pass.
 */
using System;
using Common = Zenmerio.Common;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Debugging;

using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace Zenmerio.Droid
	{
	public static class ListViewAdditions
		{
		public static void PerformItemClick(this ListView view, int position)
			{
			var itemID = view.GetItemIdAtPosition(position);
			// A negative id skips the click, and exceptions from click handlers are noted instead
			// of thrown.
			if (itemID >= 0)
				{
				try
					{
					view.PerformItemClick(view, position, itemID);
					}
				catch (Exception e)
					{
					CommonDebug.NoteException(e);
					}
				}
			}

		static void ClearSelectionPostAction(this ListView view)
			{
			var n = view.Count;
			view.ClearChoices();
			for (var i=0;i<n;i++)
				{
				view.SetItemChecked(i, false);
				}
			}

		public static void ClearSelection(this ListView view)
			{
			// Posting defers the clearing until the view's message queue runs it.
			view.Post(()=>{view.ClearSelectionPostAction();});
			}
		}
	}
