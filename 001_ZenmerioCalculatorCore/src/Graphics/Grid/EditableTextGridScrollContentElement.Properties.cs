/*
 * Builds the grid content from text columns and keeps the keyboard context, active cell and active
 * editor as per-instance state. UpdateAllContent forwards new columns to the column-major grid.
 */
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
	internal partial class EditableTextGridScrollContentElement
	{
		public EditableTextGridScrollContentElement(List<List<String>> textColumns,
			ITappableGrid context, IExternalKeyboard systemKeypressContext) :
			base((IElement)null)
		{
			CreateContentElement(textColumns, context);
			// Held weakly so this element does not keep the keyboard context alive.
			this.ContextReference = new WeakReference<IExternalKeyboard>(systemKeypressContext);
		}
		public ColumnMajorTextGridElement ContentElement { get; set; }
		ExpressionElement<DummyTreeOwningExpressionContentElement> ActiveElement { get; set; }
		WeakReference<IExternalKeyboard> ContextReference { get; set; }
		Point? ActiveCell  { get; set; }
		public void UpdateAllContent(List<List<String>> textColumns, InvalidationType invalidateIfChanged)
		{
			var content = ContentElement;
			// The passed invalidation type lets UpdateAllData decide whether a change triggers
			// invalidation.
			content.UpdateAllData(textColumns, invalidateIfChanged);
		}
	}
}
