/*
 * Wraps an editable text grid in a scroll element that scrolls both ways. It builds the grid
 * content from the given text columns, tap handler and keypress handler, then installs it as the
 * content.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.SystemKeyboard;
using System;
using System.Collections.Generic;
using Zenmerio.Common.Graphics;
namespace Zenmerio.Calculator.Core.Graphics.Grid{
	public class EditableTextGridScrollContainerElement:
		ScrollElement<EditableTextGridScrollContentElement>
	{
		public EditableTextGridScrollContainerElement(List<List<String>> textColumns, ITappableGrid context, IHandleSystemKeypress systemKeypressContext)
			: base(ScrollDirection.Both)
		{
			var content = new EditableTextGridScrollContentElement(textColumns,
				context, systemKeypressContext);
			ContentElement = content;
		}
	}
}
