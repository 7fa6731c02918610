/*
 * Lays out the dataset screen as a column holding the editable grid scroll container and the
 * keyboard, in that order, each taking half the height. Landscape uses the same arrangement as
 * portrait. The constructor converts the dataset to string lists that fill the grid.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Grid;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Maths.Stats;
using System;
using System.Collections.Generic;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Stats
{
	using Core.Contexts;
	partial class DatasetElement
	{
		public DatasetElement(StatDataset dataset, DatasetContext context):
			base(context)
		{
			var lists = StringListsFromDataset(dataset);
			EditableTextGridScrollContainerElement scrollContainer =
				new EditableTextGridScrollContainerElement(this, lists, context, context);
			ScrollContainer = scrollContainer;
		}
		public EditableTextGridScrollContainerElement ScrollContainer 
		{ get; set; }
		public void ArrangeChildrenLandscape()
		{
			ArrangeChildrenPortrait();
		}
		public float KeyboardHeightProportion
		{
			get
			{
				return .5f;
			}
		}
		public float ContentHeightProportion
		{
			get
			{
				var keyboradHeightProportion = KeyboardHeightProportion;
				const float whole = 1;
				// With the keyboard at .5, the content gets 1 - .5 = .5 of the height.
				var contentHeight = whole - keyboradHeightProportion;
				return contentHeight;
			}
		}
		public void ArrangeChildrenPortrait()
		{
			var scroll = ScrollContainer;
			var keyboard = Keyboard;
			var elements = new List<IElement> { scroll, keyboard };
			// Proportions pair with elements by position, so the first goes to the scroll
			// container and the second to the keyboard.
			this.ArrangeChildrenInColumn(elements, new[] {
				ContentHeightProportion, KeyboardHeightProportion });
		}
	}
}
