/*
 * Builds a list screen inside a ResizingTestElement whose bar is moved by the title bar buttons.
 * The left button switches the bar between top and bottom, and the right button shows or hides it.
 * Each button reads the bar's current position from the cached element, builds the new position
 * with BarPositionTypes.Get, and applies it with a full invalidation.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TestListResizingScreenContext : ListOwningScreenContext
    {
        public bool UseScrollList { get; set; }
        public BarPositionType BarPosition { get; set; }

        /// <summary>
        /// The default of 20 yields 20 rows in total: one heading row plus rows 1 through 19.
        /// </summary>
        public int MaxDummyRowIndex { get; set; } = 20;

        public TestListResizingScreenContext(bool useScrollList) 
        {
            UseScrollList = useScrollList;
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            yield return ListItems.Text("The ideal is to have the resize be totally smooth.");
            var maxDummy = MaxDummyRowIndex;
            // The loop starts at 1 because the heading row is yielded first. If MaxDummyRowIndex
            // is 1 or less, only the heading is produced.
            for (var i = 1; i < maxDummy; i++)
            {
                // These rows are created with a null hint.
                yield return new TextWithHintListItem("empty row " + i, hint: null);
            }
        }

        private InvalidationType _GetInvalidationType()
        {
            // Every bar change uses InvalidationType.All, so the whole element is invalidated
            // rather than just part of it.
            return InvalidationType.All;
        }

        public override void RightButtonPressed()
        {
            var element = GetResizingTestElement();
            var barPosition = element.BarPosition;
            var isTop = barPosition.IsTop();
            var isVisible = barPosition.IsOnScreen();
            // Keeps the side and flips visibility, for example turning a visible top bar into a
            // hidden top bar.
            var newBarPosition = BarPositionTypes.Get(isTop, !isVisible);
            var invalidationType = _GetInvalidationType();
            element.ChangeBarPosition(newBarPosition, false, invalidationType);
        }

        public override void LeftButtonPressed()
        {
            var element = GetResizingTestElement();
            var barPosition = element.BarPosition;
            var isTop = barPosition.IsTop();
            var isOpen = barPosition.IsOnScreen();
            // Keeps visibility and flips the side, for example turning a visible top bar into a
            // visible bottom bar.
            var newBarPosition = BarPositionTypes.Get(!isTop, isOpen);
            var invalidationType = _GetInvalidationType();
            element.ChangeBarPosition(newBarPosition, false, invalidationType);
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            var AorB = UseScrollList ? "ScrollList " : "List ";
            return TitleBarInfos.WithButtons($"{AorB}Resizing", "On/Off", "T/B");
        }

        public ResizingTestElement GetResizingTestElement()
        {
            // Reads the cached element through GetCacheElement. The `as` cast returns null if that
            // element is not a ResizingTestElement, and both button handlers use the result
            // without a check.
            return GetCacheElement() as ResizingTestElement;
        }

        protected override IElement CreateElement()
        {
            var list = CreateListViewModel();
            // The scroll setting is applied to the list model before it is handed to the
            // ResizingTestElement that hosts it.
            list.UseScrollElement = UseScrollList;
            var element = new ResizingTestElement(list);
            return element;
        }
    }
}
