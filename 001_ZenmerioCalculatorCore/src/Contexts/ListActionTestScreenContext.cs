/*
 * Test screen that drives programmatic scrolling or selection on its own list. Its first rows let
 * the user toggle animation, pick a screen position and a position within the row (top, middle or
 * bottom), and choose a target row taken from the list's own items. The right button calls Act,
 * which builds a ListViewScrollModel from those stored choices and sets it as the list model's
 * SuggestedScroll. Act then invalidates either the scroll position or the selection, depending on
 * the ListAction fixed at construction. The left button instead scrolls by 100 from the list's
 * current native offset.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Common;
    using Common.Contexts;
    using Common.Debugging;
    using Common.Graphics;
    using Common.Graphics.ListView;
    using Common.Graphics.Native;
    using Common.ListPick;
    using Common.Navigation;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class ListActionTestScreenContext : ListScreenContext
    {
        public enum ListActionType { Scroll, Select, };

        ListActionType ListAction { get; set; }

        /// <summary>
        /// The pick rows cast these values to and from int, so the order Top, Middle, Bottom must
        /// match the "top", "middle", "bottom" names from GetPositionNames.
        /// </summary>
        enum PositionType { Top, Middle, Bottom };

        /// <summary>
        /// Maps a position to a proportion from 0 to 1: Top gives 0, Middle 0.5 and Bottom 1. Any
        /// other value falls back to 0, the same as Top.
        /// </summary>
        private float GetProportion(PositionType type)
        {
            switch (type)
            {
                case PositionType.Bottom:
                    return 1.0f;
                case PositionType.Middle:
                    return 0.5f;
                case PositionType.Top:
                    return 0.0f;
                default:
                    return 0.0f;
            }
        }

        private float GetScreenProportion()
        {

            var choice = this.ScreenPosition;
            return this.GetProportion(choice);
        }

        private float GetRowProportion()
        {
            var choice = PositionWithinRow;
            return this.GetProportion(choice);
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            string actionName = this.GetActionName();
            // The title pairs actionName with the button that Act handles and "down" with
            // ScrollDown. In Select mode that second title is null.
            string rightTitle = this.ListAction == ListActionType.Scroll ? "down" : null;
            // Example: Scroll mode with the scroll list gives the title "ScrollList scroll".
            return TitleBarInfos.WithButtons(this.UseScrollList ? "ScrollList" + " " + actionName : "List" + " " + actionName, actionName, rightTitle);
        }

        private bool _Animate { get; set; }
        public bool Animate
        {
            get
            {
                return this._Animate;
            }
            set
            {
                if (value != this._Animate)
                {
                    this._Animate = value;
                }
            }
        }

        private PositionType _ScreenPosition { get; set; }
        private PositionType ScreenPosition
        {
            get
            {
                return this._ScreenPosition;
            }
            set
            {
                if (value != this._ScreenPosition)
                {
                    this._ScreenPosition = value;
                }
            }
        }

        private PositionType _PositionWithinRow { get; set; }
        private PositionType PositionWithinRow
        {
            get
            {
                return this._PositionWithinRow;
            }
            set
            {
                if (value != this._PositionWithinRow)
                {
                    this._PositionWithinRow = value;
                }
            }
        }

        /// <summary>
        /// Index of the target row in the list, set through the "List Position" row. It starts at
        /// 0.
        /// </summary>
        private int _ScrollToRowIndex { get; set; }
        public int ScrollToRowIndex
        {
            get
            {
                return this._ScrollToRowIndex;
            }
            set
            {
                if (this._ScrollToRowIndex != value)
                {
                    this._ScrollToRowIndex = value;
                }
            }
        }

        private IListViewScrollPosition CreateScrollPosition()
        {
            int row = this.ScrollToRowIndex;
            float screen = this.GetScreenProportion();
            float inRow = this.GetRowProportion();
            // Example: row 5 with screen position Middle and Bottom within the row gives
            // screenProportion 0.5 and positionWithinRow 1.0. overallOffset is the zero point.
            return new ListViewScrollPosition(rowIndex: row, screenProportion: screen, positionWithinRow: inRow, overallOffset: new PointF());
        }

        public ListViewScrollModel CreateScrollModel()
        {
            var position = this.CreateScrollPosition();
            bool animate = this.Animate;

            return new ListViewScrollModel(position: position, animate: animate);
        }

        public void Scroll()
        {
            var scrollModel = this.CreateScrollModel();
            var lvModel = this.GetListViewModel();
            // SuggestedScroll is assigned before the invalidation, so the model already holds the
            // new target when the scroll-position update is requested.
            lvModel.SuggestedScroll = scrollModel;
            lvModel.Invalidate(InvalidationType.ScrollPosition);
        }

        public void ScrollDown()
        {
            var lvModel = this.GetListViewModel();
            // Starts from the list's live native offset instead of the stored row and position
            // choices, so repeated presses keep moving further by 100 each time.
            var position = lvModel.GetNativeListOffset();
            position.ScrollBy(100);
            var scrollModel = new ListViewScrollModel(position: position, animate: this.Animate);
            lvModel.SuggestedScroll = scrollModel;
            lvModel.Invalidate(InvalidationType.ScrollPosition);
        }

        public void Select()
        {
            var scrollModel = this.CreateScrollModel();
            var lvModel = this.GetListViewModel();
            lvModel.SuggestedScroll = scrollModel;
            // Same scroll model as Scroll, but ListSelection makes the list select the row
            // instead of only moving to it.
            lvModel.Invalidate(InvalidationType.ListSelection);
        }


        public void Act()
        {
            switch (this.ListAction)
            {
                case ListActionTestScreenContext.ListActionType.Scroll:
                    this.Scroll();
                    break;
                case ListActionType.Select:
                    this.Select();
                    break;
                default:
                    // Reached only for a ListAction value outside the two declared members.
                    throw new BreakingException();
            }
        }

        public IListItem GetAnimationItem()
        {
            // The getter and setter lambdas bind this switch row directly to Animate, which feeds
            // every scroll model built afterwards.
            return ListItems.Boolean(() => this.Animate, b => { this.Animate = b; }, "Animation");
        }

        private string GetActionName()
        {
            return this.ListAction.ToString().ToLower();
        }

        public override void RightButtonPressed()
        {
            this.Act();
        }

        public override void LeftButtonPressed()
        {
            this.ScrollDown();
        }

        List<string> GetPositionNames()
        {
            return new List<string> { "top", "middle", "bottom" };
        }

        public IListItem GetScreenPositionItem()
        {
            var choiceNames = this.GetPositionNames();
            // The picker reads and writes ScreenPosition through its int index, which relies on
            // the enum order noted above.
            return ListItems.KeyValue(ListPickModels.FromStrings(() => (int)this.ScreenPosition, n => { this.ScreenPosition = (PositionType)n; }, "Screen position", choiceNames));
        }

        public IListItem GetPositionWithinRowItem()
        {
            var choiceNames = this.GetPositionNames();
            return ListItems.KeyValue(ListPickModels.FromStrings(() => (int)this.PositionWithinRow, n => { this.PositionWithinRow = (PositionType)n; }, "Position within row", choiceNames));
        }

        IEnumerable<Func<IDrawerModel>> RowTitleDrawers()
        {
            // Walks the current list model's items lazily. Each drawer item yields a function that
            // calls GetDrawerModel only when invoked. Any other item yields nothing and hits a
            // debug breakpoint.
            IListViewModel model = this.GetListViewModel();
            foreach (IListItem item in model)
            {
                if (item is DrawerModelListItem castItem)
                {
                    yield return () => castItem.GetDrawerModel();
                } else
                {
                    CommonDebug.BreakPoint("Rows will be missing!");
                }
            }
        }


        public IListItem GetListPositionItem()
        {
            // The picker's selected index is written straight into ScrollToRowIndex, and its
            // choice labels come from the list's own drawer rows.
            return ListItems.KeyValue(ListPickModels.FromDrawerModelFunctions(() => this.ScrollToRowIndex, n => { this.ScrollToRowIndex = n; }, "List Position", RowTitleDrawers()));
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            yield return this.GetAnimationItem();
            yield return this.GetScreenPositionItem();
            yield return this.GetPositionWithinRowItem();
            yield return this.GetListPositionItem();
            // The bound is inclusive, so this adds 16 text rows, numbered 0 to 15, after the four
            // control rows, for 20 rows in total.
            for (int i = 0; i <= 15; ++i)
            {
                yield return ListItems.Text($"Text row {i}");
            }
        }

        public override void AfterCreateOrUpdateModel(IListViewModel model)
        {
            base.AfterCreateOrUpdateModel(model);
            // Here the base hook runs first and the scroll-element flag is set afterwards.
            model.UseScrollElement = this.UseScrollList;
        }

        public bool UseScrollList { get; set; }

        public ListActionTestScreenContext(ListActionType action, bool useScrollList)
        {
            this.UseScrollList = useScrollList;
            this.ListAction = action;
            // Animation starts switched on for each new screen.
            this.Animate = true;
        }
    }

}
