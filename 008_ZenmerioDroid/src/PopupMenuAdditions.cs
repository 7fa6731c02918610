using Splat;
using CM = System.ComponentModel;
using Common = Zenmerio.Common;

using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.App;
using Android.Widget;

namespace Zenmerio.Droid
	{
	public static class PopupMenuAdditions
		{
		public static void AddEditActions(this PopupMenu menu, Common.Graphics.IElement model)
			{
			// Walks every EditAction value from Copy through MaxValue in declared order, so this
			// relies on those enum members being contiguous.
			for (var action=Common.EditAction.Copy; action<=Common.EditAction.MaxValue; action++)
				{
				if (model.CanPerform(action))
					{
					var title = action.ToString();
					menu.Menu.Add(title);
					}
				}
			}
		}
	}
