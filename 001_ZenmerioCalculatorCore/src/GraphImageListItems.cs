/*
 * Builds the rows of the graph image export screen: pixel size, scale factors, graph labels, and
 * the Cancel/Done and save rows. Each row reads and writes a shared GraphBitmapSettings through
 * getter and setter lambdas. Some setters then call back into the GraphImageContext so it can
 * reload or react to the change.
 */
#region using

using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Notifications;

#endregion

namespace Zenmerio.Calculator.Core
{
	internal static class GraphImageListItems
	{
		/// <summary>
		/// Pixel bounds for the width and height rows. MinMaxString shows them to the user as
		/// "(50-10000)".
		/// </summary>
		public const int MaxPixels = 10000;
		public const int MinPixels	   = 50;
		public static IListItem SingleScaleItem(GraphImageContext context, GraphBitmapSettings Settings)
		{
			// The entered value is cast to float and passed through RestrictToRange with bounds
			// 0.1 and 10 before it is stored. The context is then reloaded, which the other scale
			// rows do not do.
			return ListItems.Double(() => Settings				   .OneScaleFactorForThatMode,
									x => { Settings				   .OneScaleFactorForThatMode = ((float)x).RestrictToRange(0.1f, 10); context.Reload(); }, "Scale factor", 5);
		}

		public static IListItem WidthItem
			(GraphImageContext context, GraphBitmapSettings settings)
		{
			Action<int> action = n =>
			{
				// The setting is stored before SettingsChanged runs, so the context sees the new
				// width.
				settings.WidthOnScreen = n;
				context.SettingsChanged();
			};
			return ListItems.Integer(() => settings.WidthOnScreen, action, "Pixel width " + MinMaxString, MinPixels, MaxPixels);
		}

		public static IListItem HeightItem
			(GraphImageContext context, GraphBitmapSettings settings)
		{
			Action<int> action = n =>
			{
				settings.HeightOnScreen = n;
				context.SettingsChanged();
			};
			return ListItems.Integer(() => settings.HeightOnScreen, action, "Pixel height " + MinMaxString, MinPixels, MaxPixels);
		}

		public static IListItem FontScaleItem
			(GraphImageContext context, GraphBitmapSettings settings)
		{
			return ListItems.Double(() => settings.FontScaleFactor,
									x => settings.FontScaleFactor = ((float)x).RestrictToRange(0, 10), "Font scale factor", 5);
		}

		public static IListItem LineThicknessScaleItem
			(GraphImageContext context, GraphBitmapSettings settings)
		{
			return ListItems.Double(() => settings.LineThicknessScaleFactor,
									x => settings.LineThicknessScaleFactor = ((float)x).RestrictToRange(0.1f, 10), "Line thickness scale factor", 5);
		}

		public static IListItem CancelListItem(GraphImageContext context)
		{
			IListItem result = ListItems.Selectable
				(new TextWithHint(() => !context.SaveResult.GetSuccess() ? "Cancel" : "Done", () => ""),
				() => context.Pop());
			return result;
		}

		public static IListItem OKListItem(GraphImageContext context)
		{
			// doing all this in the listitem action closure is gross, but the context doesn't know whether the list items are selectable; it's 
			// generalish; it doesn't exist to support this list item
			IListItem result = ListItems.Selectable(context.SaveResult.GetDrawerModel(), () =>
			{
				// Nothing happens unless the context says an image can be made. Otherwise the
				// notification is posted first, and the PNG is written after SlightDelay.
				if (context.CanCreateImage())
				{
					WJNotificationCenter.DefaultCenter.Post(NotificationKey.GraphImageDidMakeBitmap, context);
					context.SlightDelay(() => context.SavePng());
				}
			});

			return result;
		}

		public static string MinMaxString = "(" + MinPixels + '-' + MaxPixels + ')';

		public static IListItem LabelGraphItem(IGetSetLabelGraph gss) => ListItems.Boolean(
			() => gss.LabelGraph, b => gss.LabelGraph = b, "Graph labels", AccessoryType.None);
	}
}
