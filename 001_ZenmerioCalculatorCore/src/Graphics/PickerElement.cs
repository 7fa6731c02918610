/*
 * Builds a multi-column picker. Each column is a list section whose row selections go through a
 * forwarding handler to the picker, and the picker passes only changed selections on to an outside
 * selection handler. The picker pairs a solid background with a foreground that splits its width
 * among the columns, and lays top and bottom image overlays across them. The picker, its outside
 * handler and each column's handler refer back through weak references, while every column holds
 * its own handler strongly. Updates run from UpdateColumns or UpdateColumn down to
 * PickerColumnElement.CreateOrUpdate, which rebuilds or reselects the recycled column in place.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Picker;


namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Routes a list row selection to its picker as a (column, row) pair. The picker is held
    /// weakly, so once it has been collected, selections are dropped without error.
    /// </summary>
    public class PickerForwardingListSelectionHandler : Contexts.IListSelectionHandler
    {
        public PickerForwardingListSelectionHandler(PickerElement picker, int columnIndex)
        {
            this.PickerReference = new WeakReference<PickerElement>(picker);
            this.ColumnIndex = columnIndex;
        }

        public WeakReference<PickerElement> PickerReference { get; set; }
        public int ColumnIndex { get; set; }
        
        /// <summary>
        /// Only the position and this handler's column index are forwarded; the item and data
        /// arguments are not used.
        /// </summary>
        public void SelectItem(ListView.IListItem selectedItem, int position, object data = null)
        {
            var picker = PickerReference;
            var target = picker.TryGetTarget<PickerElement>();

            if (target != null)
            {
                var column = this.ColumnIndex;
                target.PickerItemSelected(column, position);
            }
        }
    }

    /// <summary>
    /// Represents one picker column as a white list section. It keeps a strong reference to its
    /// forwarding handler, which keeps the handler alive as long as the column.
    /// </summary>
    public class PickerColumnElement : ListView.ListViewSectionModel
    {
        public PickerColumnElement(IEnumerable<IElement> elements ,PickerForwardingListSelectionHandler handler)
            : base(elements, null, handler)
        {
            this.BackgroundColor = Color.White;
            this.HandlerStrongReference = handler;
        }

        public PickerForwardingListSelectionHandler HandlerStrongReference { get; set; }

        /// <summary>
        /// Builds a ListViewScrollPosition for the selected row with 0.5 and 0.5 and stores it as
        /// SuggestedScroll. Nothing is suggested when GetIndexOfSelectedItem returns -1.
        /// </summary>
        public void SuggestScrollSelectionToCenter()
        {
            var selected = GetIndexOfSelectedItem();
            if (selected != -1)
            {
                var position = new Zenmerio.Calculator.Core.ListView.ListViewScrollPosition(selected, 0.5f, 0.5f);
                var scroll = new Zenmerio.Calculator.Core.ListView.ListViewScrollModel(position, false);
                this.SuggestedScroll = scroll;
            }
        }

        /// <summary>
        /// With no column to recycle, creates a new column with a fresh handler for columnIndex and
        /// a black separator of 3, and treats the update as Created. With a column to recycle, the
        /// rows are replaced only when elements are given and the type is at or above All.
        /// Otherwise, a type at or above None becomes Selection if selectedIndex is not -2 and
        /// differs from the current selection, and None if not. The selection is then set, and the
        /// column is centred when ListViewUpdateStatics.ShouldScrollToCenter approves the final
        /// type.
        /// </summary>
        public static PickerColumnElement CreateOrUpdate(PickerColumnUpdateInfo info, int columnIndex, PickerElement picker, PickerColumnElement recycleMe)
        {
            var updatedItems = info.Elements;
            var selectedIndex = info.SelectedIndex;
            var type = info.UpdateType;
            var picture = recycleMe;

            if (picture == null)
            {
                var handler = new PickerForwardingListSelectionHandler(picker, columnIndex);
                var created = new PickerColumnElement(updatedItems, handler);
                picture = created;
                var separatorInfo = new Zenmerio.Calculator.Core.ListView.ListViewSeparatorModel(Color.Black, 3);
                picture.SeparatorModel = separatorInfo;
                type = ListView.ListViewUpdateType.Created;
            }
            else
            {
                var inputOutputResultIsNotZero = updatedItems != null;
                // These comparisons depend on the declared order of the ListViewUpdateType values.
                var inputOutputIsNarrowedToDataChange = type >= Zenmerio.Calculator.Core.ListView.ListViewUpdateType.All;
                if (inputOutputResultIsNotZero && inputOutputIsNarrowedToDataChange)
                {
                    // Existing rows are cleared and the new elements are re-added, in order, each
                    // wrapped in an ElementListItem.
                    picture.Clear();
                    foreach (var item in updatedItems)
                    {
                        picture.Add(new ListView.ElementListItem(item));
                    }

                    type = Zenmerio.Calculator.Core.ListView.ListViewUpdateType.All;
                }
                else
                {
                    if (type >= ListView.ListViewUpdateType.None)
                    {
                        var inputSelectionIsNotNarrowed = selectedIndex != -2;
                        var indexOfSelectedItemIsNotIdenticalToSuppliedSelectedIndex = selectedIndex != picture.GetIndexOfSelectedItem();
                        type = inputSelectionIsNotNarrowed &&
                            indexOfSelectedItemIsNotIdenticalToSuppliedSelectedIndex ?
                                ListView.ListViewUpdateType.Selection : ListView.ListViewUpdateType.None;
                    }
                }
            }

            // Runs in every branch, including for a freshly created column, and without the side
            // effects of a normal selection change.
            picture.SetIndexOfSelectedItemWithoutSideEffects(selectedIndex);

            var shouldScrollToCenter = ListView.ListViewUpdateStatics.ShouldScrollToCenter(type);
            if (shouldScrollToCenter)
            {
                picture.SuggestScrollSelectionToCenter();
            }
            
            info.UpdateType = type;

            return picture;
        }

        /// <summary>
        /// Re-centres the selected row whenever the column resumes.
        /// </summary>
        public override void Resume()
        {
            base.Resume();
            this.SuggestScrollSelectionToCenter();
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
        }

        /// <summary>
        /// Points the column's handler at a picker. This is needed because columns passed to the
        /// PickerElement constructor are built before that picker exists.
        /// </summary>
        public void SetPicker(PickerElement picker)
        {
            var handler = HandlerStrongReference;
            handler.PickerReference = new WeakReference<PickerElement>(picker);
        }
    }

    public class PickerElement : PairElement<PickerForegroundElement, Element>, IPickerSelectionHandler
    {
        public const string TopOverlayPath = "UnitConverter.Other.pickerOverlayTop";
        public const string BottomOverlayPath = "UnitConverter.Other.pickerOverlayBottom";

        /// <summary>
        /// The base receives nulls, and the background and foreground are then set here. Foreground
        /// must be set before RegisterSelfWithColumns, because that method reads Columns through
        /// Foreground.
        /// </summary>
        public PickerElement(IPickerSelectionHandler selectionHandler, params PickerColumnElement[] columns)
            : base(null, null)
        {
            this.Background = new Element
            {
                BackgroundColor = Color.FromArgb(255, 0x26, 0x2c, 0x46),
            };

            this.Foreground = new PickerForegroundElement(this, columns)
            {
                InternalMargin = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.04f),
            };

            CreateOverlays();

            // The outside handler is held weakly. Once it has been collected, SelectionHandler
            // returns null and selections are ignored.
            this.SelectionHandlerReference = new WeakReference<IPickerSelectionHandler>(selectionHandler);
            this.RegisterSelfWithColumns();
        }

        public IElement TopOverlay { get; set; }
        public IElement BottomOverlay { get; set; }

        /// <summary>
        /// Each overlay is an image loaded from its path constant and sized by width with its
        /// aspect ratio kept.
        /// </summary>
        public void CreateTopOverlay()
        {
            var image = TopOverlayPath;
            var element = new ImageElement(image);
            element.SizeMode = ImageElement.ImageSizeMode.AspectRatioAndWidth;
            this.TopOverlay = element;
        }

        public void CreateBottomOverlay()
        {
            var image = BottomOverlayPath;
            var element = new ImageElement(image);
            element.SizeMode = ImageElement.ImageSizeMode.AspectRatioAndWidth;
            this.BottomOverlay = element;
        }

        public void CreateOverlays()
        {
            CreateTopOverlay();
            CreateBottomOverlay();
        }
        
        public WeakReference<IPickerSelectionHandler> SelectionHandlerReference { get; set; }

        public IPickerSelectionHandler SelectionHandler
        {
            get
            {
                var reference = SelectionHandlerReference;
                var target = reference.TryGetTarget<IPickerSelectionHandler>();
                return target;
            }
        }

        /// <summary>
        /// Children come in this order: background, foreground, then the top and bottom overlays.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var defaults = base.GetDefaultChildren().ToList();
            var topOvr = TopOverlay;
            var botOvr = BottomOverlay;

            defaults.Add(topOvr);
            defaults.Add(botOvr);
            return defaults;
        }


        /// <summary>
        /// Columns are arranged first through the pair's arrangement. Then the top overlay is
        /// placed at the origin and the bottom overlay against the bottom edge, each at its
        /// measured size. For example, an assigned height of 400 and a bottom overlay 60 high put
        /// that overlay at y = 340.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            base.UnadjustedArrangeChildren(assigned);
            var topOverlay = TopOverlay;
            var topOverlaySize = topOverlay.Measured;
            topOverlay.Arrange(topOverlaySize.ToRectangleF());

            var bottomOverlay = BottomOverlay;
            var botOverlaySize = bottomOverlay.Measured;
            var width = botOverlaySize.Width;
            var height = botOverlaySize.Height;
            var y = assigned.Height - height;
            var rtn = new RectangleF(0, y, width, height);
            bottomOverlay.Arrange(rtn);
        }

        public WeakReference<UnitConverterContext> ContextReference {get;set;}

        /// <summary>
        /// Returns null once the referenced context has been collected.
        /// </summary>
        public UnitConverterContext Context
        {
            get
            { 
                var reference = ContextReference;
                UnitConverterContext rtn = null;
                reference.TryGetTarget(out rtn);
                return rtn;
            }
        }

        /// <summary>
        /// iColumn must be a valid index into Columns.
        /// </summary>
        public int IndexOfSelectedItem(int iColumn)
        {
            var components = Columns;
            var column = Columns[iColumn];
            var selected = column.GetIndexOfSelectedItem();
            return selected;
        }

        /// <summary>
        /// Only real changes are forwarded. For example, with row 3 selected in column 1, tapping
        /// row 3 again reports nothing, while tapping row 4 calls the outside handler with (1, 4).
        /// </summary>
        public void PickerItemSelected(int column, int row)
        {
            var from = IndexOfSelectedItem(column);
            var notSame = row != from;

            if (notSame)
            {
                var selectionHandler = SelectionHandler;
                selectionHandler?.PickerItemSelected(column, row);
            }
        }

        public List<PickerColumnElement> Columns
        {
            get
            {
                var foreground = Foreground;
                var components = foreground.Columns;
                return components;
            }
        }

        /// <summary>
        /// When invalidate is set, the whole picker tree is invalidated once, after every column
        /// has been updated.
        /// </summary>
        public void UpdateColumns(List<PickerColumnUpdateInfo> columns, bool invalidate, params int[] selectionIndexes)
        {
            var foreground = Foreground;
            foreground.UpdateColumns(columns);

            if (invalidate)
            {
                this.InvalidateTree(ElementChildTypes.All);
            }
        }

        /// <summary>
        /// Invalidation follows the UpdateType the caller supplied: All invalidates the column's
        /// whole tree, Selection only its selection, and Created and None nothing.
        /// </summary>
        public void UpdateColumn(int iColumn, PickerColumnUpdateInfo replacementColumn, bool invalidate)
        {
            var foreground = Foreground;
            foreground.UpdateColumn(iColumn, replacementColumn);

            if (invalidate)
            {
                var column = foreground.Columns[iColumn];
                switch (replacementColumn.UpdateType)
                {
                    case ListView.ListViewUpdateType.Created:
                        break;
                    case ListView.ListViewUpdateType.None:
                        break;
                    case ListView.ListViewUpdateType.All:
                        column.InvalidateTree(ElementChildTypes.All);
                        break;
                    case ListView.ListViewUpdateType.Selection:
                        column.InvalidateSelection();
                        break;
                    default:
                        break;
                }
            }
        }

        public void RegisterSelfWithColumns()
        {
            var list = Columns;
            foreach (var column in list)
            {
                column.SetPicker(this);
            }
        }
    }

    /// <summary>
    /// Holds the columns side by side, separated by InternalMargin, with the column list as its
    /// only children.
    /// </summary>
    public class PickerForegroundElement : Element
    {
        /// <summary>
        /// Each column is given this element as parent before the list is stored.
        /// </summary>
        public PickerForegroundElement(PickerElement picker, params PickerColumnElement[] columnsArray)
            : base()
        {
            this.Picker = picker;
            var columns = columnsArray.ToList();
            foreach (var item in columns)
            {
                item.SetParent(this);
            }
            this.Columns = columns;
        }

        public List<PickerColumnElement> Columns { get; set; }
        public int InternalMargin { get; set; }

        public void SetColumn(PickerColumnElement column, int index)
        {
            var columns = Columns;
            columns[index] = column;
        }

        public PickerElement Picker { get; set; }
        
        /// <summary>
        /// Iterates this element's own columns, so the input list needs at least one entry per
        /// existing column; extra entries are ignored.
        /// </summary>
        public void UpdateColumns(List<PickerColumnUpdateInfo> columns)
        {
            var input = columns.Count;

            var column = 0;
            foreach (var item in Columns)
            {
                UpdateColumn(column, columns[column]);
                ++column;
            }
        }

        /// <summary>
        /// Passing the existing column makes CreateOrUpdate update it in place and return that same
        /// object.
        /// </summary>
        public void UpdateColumn(int iColumn, PickerColumnUpdateInfo info)
        {
            var selfColumn = Columns[iColumn];
            PickerColumnElement.CreateOrUpdate(info, iColumn, Picker, selfColumn);
        }
        
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var columns = Columns;
            var accumulated = new List<IElement>(columns);

            return accumulated;
        }

        /// <summary>
        /// Subtracts one margin per gap between columns, floors the remaining width and splits it
        /// with SplitProportionally, then places the columns left to right at full height. For
        /// example, width 300, margin 4 and 3 columns leave 292 to split. If no width remains after
        /// the margins, nothing is arranged.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var internalMargin = this.InternalMargin;
            var assignedWidth = assigned.Width;
            var assignedHeight = assigned.Height;

            var children = this.GetDefaultChildren();
            var children_count = children.Count();

            var available = assignedWidth - (internalMargin * (children_count - 1));
            var avail_floor = (int)Math.Floor(available);

            if (avail_floor <= 0)
            {
                return;
            }

            var arr = avail_floor.SplitProportionally(children_count);

            var iter = 0.0f;
            var wooHoo = 0;
            foreach (var child in children)
            {
                var width = arr[wooHoo];
                var frame = new RectangleF(iter, 0, width, assignedHeight);
                child.Arrange(frame);
                // Each following column starts after the previous column's width plus one margin.
                iter += width + internalMargin;
                ++wooHoo;
            }
        }
    }
}
