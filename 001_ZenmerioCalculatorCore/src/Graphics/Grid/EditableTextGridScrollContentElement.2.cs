using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.SystemKeyboard;
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
namespace Zenmerio.Calculator.Core.Graphics.Grid
{
	/// <summary>
	/// Scrollable grid of text cells where at most one cell at a time is overlaid by a live
	/// expression editor, kept in ActiveElement and positioned by ActiveCell.
	/// </summary>
	internal partial class EditableTextGridScrollContentElement
	{
		public EditableTextGridScrollContentElement(List<List<String>> textColumns,
			ITappableGrid context, IHandleSystemKeypress systemKeypressContext) :
			base(ScrollDirection.Both)
		{
			CreateContentElement(textColumns, context);
			// Held weakly so this element does not keep the keypress handler alive; TryGetContext
			// can return null once it is collected.
			this.ContextReference = new WeakReference<IHandleSystemKeypress>(systemKeypressContext);
		}
		public ColumnMajorTextGridElement ContentElement { get; set; }
		ExpressionElement<TextExpressionContentElement> ActiveElement { get; set; }
		WeakReference<IHandleSystemKeypress> ContextReference { get; set; }
		Point? ActiveCell  { get; set; }
		public void UpdateAllContent(List<List<String>> textColumns, InvalidationType invalidateIfChanged)
		{
			var content = ContentElement;
			content.UpdateAllData(textColumns, invalidateIfChanged);
		}
	}
}
