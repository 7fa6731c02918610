/*
 * A command that asks a getter for a menu and shows it as a modal over the context's window
 * element, anchored on the element passed as data.
 */
using System;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Commands;
using System.Drawing;

namespace Zenmerio.Common
{
	public class MenuCommand: CommandBase<IActionScreenContext>
	{

		public Func<IActionScreenContext, ICommonMenu> MenuGetter {get; set;}

		public MenuCommand(Func<IActionScreenContext, ICommonMenu> getMenu)
		{
			MenuGetter = getMenu;
		}

		public override bool DoExecute(IActionScreenContext context, object data, bool really)
		{
			var result = false;
			var window = context.GetWindowElement();
			var menu = MenuGetter.Invoke(context);
			// With no window or no menu the command reports false; when really is false it reports
			// true without showing anything, though the getter has already run.
			if (window != null && menu != null)
			{
				if (really)
				{
					var fromElement = data as IElement;
					// Data that is not an IElement anchors the menu at RectangleF.Empty.
					var returnRect = fromElement?.ArrangedRelativeToAncestor(window) ?? RectangleF.Empty;
					var menuElement = new MenuElement(window, menu);

					var modalStyle = ModalStyles.Menu(returnRect);
					window.ShowModal(menuElement, modalStyle);
				}
				result = true;
			}
			return result;
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}



	public class MenuPresentationInfo
    {
		public CommonMenu Menu {get; set;}
		public IElement FromElement {get; set;}
    }
}
