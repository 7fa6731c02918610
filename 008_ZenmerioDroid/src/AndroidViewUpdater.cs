/*
 * Applies a view's pending invalidation flags on the UI thread. Layout, list cells, list
 * selection, background, visibility and scroll position are each refreshed from the model when
 * their flag is set, and then all flags are cleared together. PostMainThreadInvalidate calls it
 * after merging new flags.
 */
using System;

using Common = Zenmerio.Common;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Droid;

using Android.Graphics;
using Android.App;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
	{
	public static class AndroidViewUpdater
		{
		public static void Update<TView>(TView view)
			where TView:global::Android.Views.View, INativeElement
			{
			try
				{
				if (view != null)
					{
					var flags = ((INativeInvalidate)view).PendingInvalidations;

					var model = view.GetModel();
					// Without a model nothing is applied and the flags stay pending for a later
					// run.
					if (model != null)
						{
						if (flags.HasFrame())
							{
							view.UpdateLayoutFromModel();
							}

						if (flags.HasListCells())
							{
							var fancyList = view as IAndroidListElement;
							if (fancyList != null)
								fancyList.NativeReload(true);
							}

						// Selection is applied separately only when the cells were not also
						// flagged for reload.
						if (flags.HasListSelection() && !flags.HasListCells())
							{
							var fancyList = view as IAndroidListElement;
							var listModel = (fancyList as IGetListViewModel)?.GetListViewModel();
							var selection = listModel?.GetSuggestedScroll(true);
							if (selection != null && fancyList != null)
								{
								fancyList.SetFrontEndSelectionFromScrollModel(selection);
								}
							}

						if (flags.HasBackground())
							{
							view.UpdateBackgroundColorFromModel();
							}

						if (flags.HasVisibility())
							{
							view.UpdateVisibilityFromModel();
							}

						if (flags.HasScrollPosition())
							{
							if (view is IScrollableNativeElement s)
								s.ModelRequestsScroll();
							}

						((INativeInvalidate)view).PendingInvalidations = InvalidationType.None;
						}
					}
				}
			catch (Exception ouch)
				{
				// An exception skips the reset to None, so every flag stays pending.
				ouch.HandleViaOS();
				}
			}
		}
	}
