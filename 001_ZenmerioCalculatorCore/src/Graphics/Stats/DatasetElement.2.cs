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
	/// <summary>
	/// Stats data screen: the editable grid above the on-screen keyboard.
	/// </summary>
	public class DatasetElement: ElementWithOrientationDependentKeyboard
	{
		public DatasetElement(StatDataset dataset, DatasetContext context):
			base(context)
		{
			var lists = StringListsFromDataset(dataset);
			EditableTextGridScrollContainerElement scrollContainer =
				new EditableTextGridScrollContainerElement(lists, context, context);
			ScrollContainer = scrollContainer;
		}
		public EditableTextGridScrollContentElement GetGridContainer()
		{
			var scroll = ScrollContainer;
			var grid = scroll.ContentElement;
			return grid;
		}
		public EditableTextGridScrollContainerElement ScrollContainer 
		{ get; set; }
		public int GetMinDisplayColumns()
		{
			return 3;
		}
		public int GetMinDisplayRows()
		{
			return 10;
		}
		/// <summary>
		/// Converts the dataset into string columns padded to at least 3 columns of 10 rows each;
		/// longer columns stay longer. For example one column of 4 values becomes 3 columns of 10,
		/// the first holding the 4 values then 6 empty strings.
		/// </summary>
		private List<List<String>> StringListsFromDataset(StatDataset dataset)
		{
			var data = dataset.GetAllData();
			var lists = new List<List<String>>();
			var minColumns = this.GetMinDisplayColumns();
			var minRows = this.GetMinDisplayRows();

			foreach (var column in data)
			{
				List<String> strings = new List<String>();
				foreach (var entry in column)
				{
					String str = entry.DisplayStringFoo;
					strings.Add(str);
				}
				while (strings.Count < minRows)
				{
					strings.Add(String.Empty);
				}
				lists.Add(strings);
			}
			while (lists.Count < minColumns)
			{
				List<String> strings = new List<String>();
				for (int i = 0; i < minRows; i++)
				{
					strings.Add(String.Empty);
				}
				lists.Add(strings);
			}
			return lists;
		}
		public void UpdateAll(StatDataset dataset, bool invalidateIfChanged)
		{
			var lists = StringListsFromDataset(dataset);
			var grid = GetGridContainer();
			var invalidation = InvalidationTypes.FromBool(invalidateIfChanged);
			grid.UpdateAllContent(lists, invalidation);
		}
		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var keyboard = Keyboard;
			var scroll = ScrollContainer;
			var elements = new List<IElement> { scroll };
			if (keyboard != null)
			{
				elements.Add(keyboard);
			}
			return elements;
		}
		/// <summary>
		/// Landscape uses the portrait layout.
		/// </summary>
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
		/// <summary>
		/// Whatever the keyboard does not take: 1 - 0.5 = 0.5 of the height.
		/// </summary>
		public float ContentHeightProportion
		{
			get
			{
				var keyboradHeightProportion = KeyboardHeightProportion;
				const float whole = 1;
				var contentHeight = whole - keyboradHeightProportion;
				return contentHeight;
			}
		}
		/// <summary>
		/// Stacks the grid above the keyboard, splitting the height by the two proportions.
		/// </summary>
		public void ArrangeChildrenPortrait()
		{
			var scroll = ScrollContainer;
			var keyboard = Keyboard;
			var elements = new List<IElement> { scroll, keyboard };
			this.ArrangeChildrenInColumn(elements, new[] {
				ContentHeightProportion, KeyboardHeightProportion });
		}
		public override void UnadjustedArrangeChildren(System.Drawing.SizeF assigned)
		{
			// Any other display mode leaves the children unarranged.
			switch (DisplayMode)
			{
				case DeviceDisplayMode.Portrait:
					ArrangeChildrenPortrait();
					break;
				case DeviceDisplayMode.Landscape:
					ArrangeChildrenLandscape();
					break;
			}
		}

		public override KeyboardGroup WhichKeyboard
		{
			get { return KeyboardGroup.Stats; }
		}
	}
}
