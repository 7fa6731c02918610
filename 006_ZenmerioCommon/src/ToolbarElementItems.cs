/*
 * Builds a toolbar item that holds a text input for an editable title, or returns null when there
 * is no title.
 */
using Zenmerio.Common.Maths;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;

namespace Zenmerio.Common
{
	public static class ToolbarElementItems
	{
		public static ToolbarElementItem EditableTitle (IEditableTitle title)
		{
			ToolbarElementItem result = null;
			if (title != null) {
				var text = title.GetDisplayTitle ();
				// The cursor starts after the last character. The callback passes the property's
				// text to UserSetTitle.
				var textProvider = new ConcreteGenericPropertyStore<TextWithCursor> (
					new TextWithCursor (text, text.Length),
					(prop) => title.UserSetTitle (prop.Value.GetText ()));
				IElement noParent = null;
				// The input element's parent is a new element that itself has no parent.
				var outerElement = new Element (noParent);
				var defaultTitle = title.GetDefaultTitle ();
				result = new ToolbarElementItem (new GenericPropertyTextInputElement (outerElement, textProvider), defaultTitle);
			}
			return result;
		}
	}
}
