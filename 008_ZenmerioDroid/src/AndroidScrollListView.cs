/*
 * Shows a list model as a ScrollView holding one vertical LinearLayout (ContentLayout), into which
 * each row is added as an element container followed by a 2-pixel gray separator view. Rows are
 * built only when the model has a positive arranged width; before that, a post-arrange callback on
 * the model retries the build once arrangement happens. CellContainers and Separators track the
 * added views in row order, and RemoveTopNRows and RemoveAllRows trim them together with the
 * layout. Scrolling follows the model's suggested scroll and is applied by ScrollFromModel once
 * both the view and its content have a size, including after the content's first global layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Abstractions;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.ReferenceResources;
using ARectangle = Android.Graphics.Rect;
using AColor = Android.Graphics.Color;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
    public class AndroidScrollListView : ScrollView, ISwitchToMainThread, IGetNativeObject, INativeScrollListElement, INativeListElement, INativeElement, IGetArranged, INativeElementParent, ITreeDescription, INativeInvalidate, IInvalidate, IGetElementModel, IGetModel<IElement>, IGetNativeListOffset, IScrollableNativeElement, IGetRowLeading, IGetListViewModel, IAndroidListElement, ViewTreeObserver.IOnGlobalLayoutListener
	{
		public int VersionNumber { get; set; }

		/// <summary>
		/// NaN for every row: this view gives no per-row offset.
		/// </summary>
		public float GetYOffsetToRowTop(int rowIndex)
		{
			return float.NaN;
		}

		/// <summary>
		/// Returns the first row whose container bottom lies below the scroll offset; e.g.
		/// container bottoms 100, 200, 300 and an offset of 150 give row 1. When no row qualifies
		/// it returns the last index, or -1 for an empty list. Rows whose view has no parent still
		/// advance the index.
		/// </summary>
		public int GetTopVisibleRow()
		{
			var offsetOfThis = ComputeVerticalScrollOffset();
			var elements = GetNativeElementChildren();
			int result = 0;
			foreach (INativeElement element in elements)
			{
				var asView = element as View;
				var parent = asView.Parent as View;

				if (parent != null)
				{
					var bottomOfElement = parent.Bottom;

					if (bottomOfElement > offsetOfThis)
					{
						return result;
					}
				}
				result++;
			}
			return result - 1;
		}

		public void ActOnMainThread(Action action)
		{
			this.RunOnUIThread(action);
		}

		public IListViewScrollPosition GetNativeListOffset()
		{
			var offsetOfThis = ComputeVerticalScrollOffset();
			var result = ListViewScrollPositions.FromOffset(offsetOfThis);
			return result;
		}

		public InvalidationType PendingInvalidations { get; set; }

		public IListViewModel GetListViewModel()
		{
			return Model;
		}

		public float GetRowLeading(int rowIndex)
		{
			// Fixed value, equal to the separator height AddCell gives each row.
			return 2f;
		}

		public IListSelectionHandler ListContext
		{
			get
			{
				var lvm = this.Model;
				// May be null; OnItemClick then selects nothing.
				var result = lvm.TryGetSelectionHandler();
				return result;
			}
		}

		/// <summary>
		/// Does nothing until ContentLayout exists; CreateChildren calls it again after creating
		/// the layout.
		/// </summary>
		public void ObserveLayout()
		{
			var contentLayout = ContentLayout;

			if (contentLayout != null)
			{
				contentLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);
			}
		}

		/// <summary>
		/// One-shot: after the content's first global layout it scrolls from the model and
		/// unregisters, so later layouts do not re-apply the suggested scroll.
		/// </summary>
		public void OnGlobalLayout()
		{
			var contentLayout = ContentLayout;
			ScrollFromModel();
			contentLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
		}

		/// <summary>
		/// Row containers in display order; index i is row i of the model as built by
		/// CreateChildren.
		/// </summary>
		public List<AndroidElementContainerLayout> CellContainers { get; } = new List<AndroidElementContainerLayout>();

		/// <summary>
		/// Separators in the same order, one after each row container.
		/// </summary>
		public List<Android.Views.View> Separators { get; } = new List<Android.Views.View>();

		/// <summary>
		/// The model version is recorded at construction; rows are built now if the model is
		/// already arranged, or deferred otherwise.
		/// </summary>
		public AndroidScrollListView(Android.Content.Context context, IListViewModel model) : base(context)
		{
			Model = model;
			VersionNumber = model.GetVersionNumber();

			CreateChildren(true);

			UpdateVisibilityFromModel();
			this.UpdateBackgroundColorFromModel();
			ObserveLayout();
		}

		public static AndroidScrollListView GetOrCreate(ViewGroup parent, ListViewModel model)
		{
			var result = new AndroidScrollListView(parent.Context, model);
			parent.AddView(result);
			return result;
		}

		public void OnItemClick(int position)
		{
			var listContext = this.ListContext;
			// The row model is looked up by position even when there is no selection handler.
			var model = this.Model[position];

			listContext?.SelectItem(model, position);
		}

		/// <summary>
		/// Built afresh from CellContainers on each read, as a snapshot of every container's hosted
		/// native view.
		/// </summary>
		public List<INativeElement> NativeElementChildren
		{
			get
			{
				var containers = this.CellContainers;
				var result = new List<INativeElement>();
				foreach (var item in containers)
				{
					var hostedItem = item.NativeView;
					result.Add(hostedItem);
				}
				return result;
			}
		}

		public void NativeReload(bool forceFromScratch)
		{
			this.RunOnUIThread(
				() => this.Reload(forceFromScratch));
		}

		public void ModelWasArranged()
		{
			var model = this.Model;
			model.PostArrangeAction = null;
			this.RunOnUIThread(
				() =>
				{
					// canDelay is false here, so a model that is still unarranged does not
					// register the callback again.
					CreateChildren(canDelay: false);
				});
		}

		public void AddCell(IListViewModel model, int index, float width)
		{
			var cell = model.GetElement(index);

			if (this.AssertValidContext())
			{
				var contentLayout = ContentLayout;
				// Unbounded height lets the cell size itself vertically at the list's arranged
				// width.
				var height = float.MaxValue;
				var size = new SizeF(width, height);
				var container = new AndroidElementContainerLayout(Context);
				var cellView = container.CreateContentView(cell, size, true);

				// Rows fill the list width and wrap their own height.
				var l = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
				contentLayout.AddView(container, l);
				var cells = CellContainers;
				cells.Add(container);
				var nativeCell = cellView as INativeElement;
				var separators = Separators;
				NativeElementChildren.Add(nativeCell);

				var bg = new Android.Views.View(Context);
				bg.SetBackgroundColor(Android.Graphics.Color.Gray);

				// Separator: full width, 2 pixels high, placed right after its row.
				var p = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 2);

				contentLayout.AddView(bg, p);

				separators.Add(bg);
			}
		}

		public LinearLayout ContentLayout { get; set; }

		public bool CreateChildren(bool canDelay)
		{
			var context = this.Context;
			var model = this.Model;
			var arranged = model.Arranged;
			var width = arranged.Width;

			// A zero width means the model has not been arranged yet.
			var isArranged = width > 0;
			if (isArranged)
			{
				var count = model.Count;
				// A new content layout is added to this view and set as ContentLayout before any
				// rows go in, and the layout observer is registered on it.
				var contentLayout = new LinearLayout(context);
				contentLayout.SetBackgroundColor(AColor.Transparent);
				contentLayout.Orientation = Orientation.Vertical;
				var frameLayoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
				this.AddView(contentLayout, frameLayoutParams);
				ContentLayout = contentLayout;
				ObserveLayout();

				for (int i = 0; i < count; i++)
				{
					AddCell(model, i, width);
				}

				return true;
			}
			else
			{
				if (canDelay)
				{
					model.PostArrangeAction = () => this.ModelWasArranged();
				}
				// False tells callers that no rows were built.
				return false;
			}
		}

		public ThicknessF GetScrollerPadding(bool includingInvisibleScrollers)
		{
			return ThicknessF.Zero;
		}

		public string ToShortString()
		{
			var result = this.ToAndroidShortString() + "ContentSize: " + GetScrollContentSize().ToDebugString();
			return result;
		}

		public IEnumerable<object> GetTreeDescriptionChildren()
		{
			return CellContainers;
		}

		public bool RequiresMainThreadForTreeDescription()
		{
			return false;
		}

		/// <summary>
		/// Returns null for an out-of-range row, or when the row's view is not hosted in an element
		/// container.
		/// </summary>
		public AndroidElementContainerLayout GetElementContainerAt(int row)
		{
			var children = NativeElementChildren;

			if (row < 0 || row >= children.Count)
			{
				return null;
			}

			var ale = children[row];
			var afv = ale as Android.Views.View;
			var parent = afv.Parent;
			var result = parent as AndroidElementContainerLayout;
			return result;
		}

		protected override void OnDetachedFromWindow()
		{
			// Disconnects from the model before the base detach runs.
			this.DisconnectModel();
			base.OnDetachedFromWindow();
		}

		public IListViewModel Model { get; set; }

		public IElement GetModel()
		{
			IElement result = Model;
			return result;
		}

		public void ClearModel()
		{
			Model = null;
		}

		public IEnumerable<INativeElement> GetNativeElementChildren()
		{
			var result = NativeElementChildren;
			return result;
		}

		public RectangleF GetArranged()
		{
			return this.GetAndroidArranged();
		}

		public void UpdateLayoutFromModel()
		{
			this.UpdateLayoutParamsFromModel();
		}

		public void UpdateFromModel()
		{
			UpdateLayoutFromModel();
			UpdateVisibilityFromModel();
			ScrollFromModel();
		}

		public void UpdateVisibilityFromModel()
		{
			this.SetVisibilityFromModel();
		}

		public void RemoveTopNRows(int n)
		{
			var cells = CellContainers;
			var count = cells.Count;

			// n is capped at the row count, so asking for more removes every row.
			if (count < n)
			{
				n = count;
			}

			var contentLayout = ContentLayout;

			// With no content layout nothing is removed, not even from the lists.
			if (contentLayout != null)
			{
				for (int i = 0; i < n; i++)
				{
					var o = cells[i];
					o.RemoveFromHierarchy();
				}

				var seps = Separators;
				// Separators go in the same number as rows, capped by how many exist; since one
				// follows each row, e.g. n 2 on five rows removes rows 0 and 1 and separators 0
				// and 1.
				var sepCount = Math.Min(seps.Count, n);

				for (int i = 0; i < sepCount; i++)
				{
					var o = seps[i];
					o.RemoveFromHierarchy();
				}

				// The lists are trimmed only after the views are detached, so the indexes used
				// above stay valid.
				cells.RemoveRange(0, n);
				seps.RemoveRange(0, sepCount);
			}
		}

		void IInvalidate.Invalidate(InvalidationType type)
		{
			this.PostMainThreadInvalidate(type);
		}

		private void LogScrollPosition()
		{
			// Logs the view tree on the main thread.
			WJOperatingSystem.Current.PerformOnMainThread(() =>
			{
				var context = this;
				context.LogStringTree();
				var scrollY = ScrollY;
			}, this);
		}

		#region ScrollLists

		public void ScrollToScrollModelImplementation(ListViewScrollModel scrollModel)
		{
			var scrollPosition = scrollModel.ScrollPosition;
			var animate = scrollModel.Animate;
			// The position object turns itself into a pixel offset against this list.
			var yOffset = YOffsetForScrollPosition(scrollPosition);

			if (animate)
			{
				// Vertical only; the list is never scrolled horizontally.
				this.SmoothScrollTo(0, yOffset);
			}
			else
			{
				this.ScrollTo(0, yOffset);

				var scrollY = ScrollY;

				if (yOffset != scrollY)
				{
					var length = Height;
					var contentLength = (float)ContentLayout.Height;
				}
			}
		}

		public int YOffsetForScrollPosition(IListViewScrollPosition position)
		{
			var result = 0;

			if (position != null)
			{
				// A null position maps to offset 0, the list top.
				result = position.GetYOffsetForListView(this);
			}
			return result;
		}

		public void ScrollToScrollModel(ListViewScrollModel scrollModel)
		{
			if (scrollModel != null)
			{
				var scrollPosition = scrollModel.ScrollPosition;
				// Positions that are not ready are ignored; nothing is stored back for a retry.
				var readyToScroll = scrollPosition.ReadyToScroll();

				if (readyToScroll)
				{
					var animate = scrollModel.Animate;

					if (animate)
					{
						// Animated scrolls are queued with Post; immediate ones run within this
						// call.
						Post(() => ScrollToScrollModelImplementation(scrollModel));
					}
					else
					{
						ScrollToScrollModelImplementation(scrollModel);
					}
				}
			}
		}

		public void RemoveAllRows()
		{
			// Removes every child of this ScrollView, including ContentLayout, and empties the
			// tracking lists.
			this.RemoveAllViews();
			NativeElementChildren.Clear();
			CellContainers.Clear();
			Separators.Clear();
		}

		public void SetFrontEndSelectionFromScrollModel(ListViewScrollModel scrollModel)
		{
		}

		public void ScrollFromModel()
		{
			var width = Width;
			var height = Height;
			var content = ContentLayout;
			var contentWidth = content?.Width ?? 0;
			var contentHeight = content?.Height ?? 0;

			// E.g. a content layout with 0 height before its first layout pass skips the scroll;
			// OnGlobalLayout then calls this again.
			if (width > 0 && height > 0 && contentWidth > 0 && contentHeight > 0)
			{
				var model = Model;
				var scrollModel = model.GetSuggestedScroll(true);
				ScrollToScrollModel(scrollModel);
				SetFrontEndSelectionFromScrollModel(scrollModel);
			}
		}

		public void ModelRequestsScroll()
		{
			ScrollFromModel();
		}

		#endregion ScrollLists

		/// <summary>
		/// Height is the bottom of the last row container, leaving out the trailing separator; e.g.
		/// a last row at top 400 with height 60 gives 460. An empty list reports height 1.
		/// </summary>
		public SizeF GetScrollContentSize()
		{
			var width = this.Width;
			var count = this.CellContainers.Count;
			float height = 0f;

			if (count == 0)
			{
				height = 1;
			}
			else
			{
				var lastCell = CellContainers.Last();
				height = lastCell.Height + lastCell.Top;
			}
			return new SizeF(width, height);
		}

		public object GetNativeObject()
		{
			return this;
		}
	}
}
