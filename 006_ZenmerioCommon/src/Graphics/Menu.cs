/*
 * Builds a pop-up menu as a chain of elements: MenuElement holds a vertical
 * MenuScrollContainerElement, whose MenuScrollContentElement holds a MenuContentElement that
 * layers a MenuForegroundElement over a white MenuBackgroundElement. The foreground stacks a
 * centred title above a column of buttons, one per menu item, each preceded by a divider of
 * minimum size 1. Tapping a button reports the selection, then either swaps in the submenu through
 * MenuElement.ReplaceContent or removes the modal child from the nearest WindowElement. Measured
 * sizes come up from the foreground, because the background and the scroll content add no size of
 * their own.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics
{
    class MenuBackgroundElement : Element
    {
        public MenuBackgroundElement(IElement parent) : base(parent)
        {
            SetBackgroundColor(Color.White);
        }
        /// <summary>
        /// Measuring to an empty size keeps the background from adding to the menu's size.
        /// </summary>
        public override SizeF DoMeasure(SizeF available)
        {
            return new SizeF();
        }
    }

    class MenuContentElement : ForegroundAndBackgroundElement<MenuForegroundElement, IElement>
    {
        public MenuContentElement(IElement parent, ICommonMenu menu) : base(parent, e => new MenuForegroundElement(e,  menu), e => new MenuBackgroundElement(e))
        {
            // Points the foreground's parent reference at this element so that
            // GetMenuContentElement's cast finds it.
            Foreground.SetAlertParent(this);
        }

        /// <summary>
        /// Both layers are measured, but only the foreground's size is returned.
        /// </summary>
        public override SizeF DoUnadjustedMeasure(SizeF available)
        {
            Foreground.Measure(available);
            Background.Measure(available);
            return Foreground.Measured;
        }

        public MenuElement GetMenuElement()
        {
            return GetParent() as MenuElement;
        }
    }

    public class MenuElement : ChildedElement<MenuScrollContainerElement>
    {
        public MenuElement(IElement parent, ICommonMenu menu) : base(parent, e => new MenuScrollContainerElement(e, menu))
        {
            MeasureArrangeStrategy = FamilyMeasureStrategies1.TightlyWrappingCenter;
        }

        /// <summary>
        /// Does nothing while there is no child. The new scroll container is measured at the
        /// current internal size before the old native child is removed. It then becomes Child and
        /// is arranged before being added natively, so it arrives already laid out.
        /// </summary>
        public void ReplaceContent(ICommonMenu menu)
        {
            var child = Child;
            if (child != null)
            {
                var newScrollElement = new MenuScrollContainerElement(this, menu);
                var childInternalSize = this.InternalArrangedSize();
                newScrollElement.Measure(childInternalSize);
                this.RemoveNativeChild(child);
                Child = newScrollElement;
                ArrangeChildrenIfPossible();
                this.AddNativeChild(newScrollElement);
            }
        }
    }

    class MenuForegroundElement : BorderedElement
    {
        public IElement Title { get; set; }
        public ColumnElement<IElement> ButtonWrapper { get; set; }

        /// <summary>
        /// Minimum heights are set first, so the title and buttons measure at least 0.3 inch. The
        /// result stacks them: buttons of 200x300 and a title of 150x40 give 200x340.
        /// </summary>
        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            SetMinimumComponentHeights(internalAvailable);
            ColumnElement<IElement> buttonWrapper = ButtonWrapper;
            IElement title = Title;
            buttonWrapper.Measure(internalAvailable);
            title.Measure(internalAvailable);
            var height = buttonWrapper.Measured.Height + title.Measured.Height;
            var width = Math.Max(buttonWrapper.Measured.Width, title.Measured.Width);
            return new SizeF(width,height);
        }

        public MenuContentElement GetMenuContentElement()
        {
            return GetParent() as MenuContentElement;
        }

        public void SetAlertParent(MenuContentElement parent)
        {
            SetParentReference(parent);
        }

        public MenuElement GetMenuElement()
        {
            return this.FindAncestor<MenuElement>(ErrorHandling.BreakPoint);
        }

        public float MinimumComponentHeight()
        {
            return Screen.MainScreen.ScreenInches(0.3f);
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var bw = ButtonWrapper;
            var t = Title;
            return new List<IElement>() { bw, t };
        }

        public void CreateTitle(AttributedString title)
        {
            var titleElement = new TextElement(this, title);
            titleElement.HorizontalAlignment = HorizontalAlignmentEnum.Center;
            titleElement.SetBackgroundColor(Color.White);
            Title = titleElement;
        }

        /// <summary>
        /// A lazy iterator that yields, for each item, a divider and then the button. The divider
        /// is black at alpha 100 with a minimum size of 1 by 1, so three items give six children
        /// with a divider above each button. The window width is read once when enumeration starts
        /// and caps every button.
        /// </summary>
        public IEnumerable<IElement> CreateButtons(ListElement<IElement> parent, List<ICommonMenuItem> menuItems)
        {
            var width = this.GetNativeWindowSize().Width;
            foreach (var menuItem in menuItems)
            {
                var spacer = new Element(null);
                spacer.MinHeight = 1;
                spacer.MinWidth = 1;
                spacer.SetBackgroundColor(Color.FromArgb(100, Color.Black));
                yield return spacer;
                var titleString = menuItem.GetTitleString();
                // The action captures this menu item: a null child menu closes the modal, and a
                // non-null one replaces the menu's content in place.
                Action tapAction = () =>
                {
                    menuItem.WasSelected();
                    var submenu = menuItem.GetChildMenu(true);
                    if (submenu == null)
                    {
                        var parentWindow = this.FindAncestor<WindowElement>(ErrorHandling.BreakPoint);
                        parentWindow?.RemoveModalChild();
                    }
                    else
                    {
                        GetMenuElement().ReplaceContent(submenu);
                    }
                };
                var model = DrawerModels.SettingsText(titleString);
                var ddf = FamilyDrawers.Default;
                var button = ButtonElements.DrawerSimple(null, model, ddf, tapAction);
                button.SetStyleSheet(StyleSheets.MenuItem);
                button.MaxWidth = width;
                yield return button;
            }
        }

        public void CreateButtonWrapper(List<ICommonMenuItem> menuItems)
        {
            ButtonWrapper = ColumnElements.TightWidth<IElement>(this, parent => CreateButtons(parent, menuItems));
            ButtonWrapper.SetBackgroundColor(Color.White);
        }

        public MenuForegroundElement(IElement parent, ICommonMenu menu) : base(parent)
        {
            // Sets a 0.03 cm proportional padding on a (200, 200, 200) grey background. The title
            // is built before the buttons, and both must exist because TitleAndButtons reads them
            // during measuring.
            var padding = ThicknessF.ProportionalThicknessCM(0.03f);
            SetPadding(padding);
            SetBackgroundColor(Color.FromArgb(200, 200, 200));
            var title = menu.GetTitle();
            CreateTitle(title);
            var menuItems = menu.GetMenuItems();
            CreateButtonWrapper(menuItems);
        }

        /// <summary>
        /// The title sits at the top, stretched to the full width at its measured height.
        /// </summary>
        public RectangleF TitleFrame(SizeF assigned)
        {
            var tMeasured = Title.Measured;
            var width = assigned.Width;
            var height = tMeasured.Height;
            return new RectangleF(0, 0, width, height);
        }

        /// <summary>
        /// The button column is pinned to the bottom and is never narrower than the internal width:
        /// internal 200x340 with measured 180x300 gives (0, 40, 200, 300).
        /// </summary>
        public RectangleF ButtonWrapperFrame(SizeF internalSize)
        {
            var buttonWrapperMeasured = ButtonWrapper.Measured;
            var width = Math.Max(buttonWrapperMeasured.Width, internalSize.Width);
            var height = buttonWrapperMeasured.Height;
            var internalHeight = internalSize.Height;
            return new RectangleF(0, internalHeight - height, width, height);
        }

        /// <summary>
        /// Collects the title and only those column children that are buttons, so the dividers keep
        /// their minimum height of 1.
        /// </summary>
        List<IElement> TitleAndButtons()
        {
            var title = Title;
            var buttons = ButtonWrapper.Children;
            var tAndB = new List<IElement>();
            tAndB.Add(title);
            foreach (var button in buttons)
            {
                if (button is IButtonElement)
                {
                    tAndB.Add(button);
                }
            }
            return tAndB;
        }


        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var tFrame = TitleFrame(internalSize);
            var bwFrame = ButtonWrapperFrame(internalSize);
            var title = Title;
            var buttonWrapper = ButtonWrapper;
            title.Arrange(tFrame);
            buttonWrapper.Arrange(bwFrame);
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            // Minimum heights must be in place before the base class measures the children.
            SetMinimumComponentHeights(internalAvailable);
            base.MeasureChildren(internalAvailable);
        }

        public void SetMinimumComponentHeights(SizeF available)
        {
            var tAndB = TitleAndButtons();
            var mHeight = MinimumComponentHeight();
            foreach (var e in tAndB)
            {
                // Every title and button gets the same 0.3 inch minimum on each measure pass.
                e.MinHeight = mHeight;
            }
        }
    }

    public class MenuScrollContainerElement : ScrollElement<MenuScrollContentElement>
    {
        public MenuScrollContainerElement(IElement parent,  ICommonMenu menu) : base(parent, ScrollDirection.Vertical)
        {
            var child = new MenuScrollContentElement(this, menu);
            ContentElement = child;
            VerticalExpandToFillAvailableIfScrolling = false;
        }
    }

    public class MenuScrollContentElement : ScrollContentElement
    {
        internal MenuContentElement ContentElement { get; set; }
        public MenuScrollContentElement(IElement parent, ICommonMenu menu) : base(parent)
        {
            var contentElement = new MenuContentElement(this, menu);
            ContentElement = contentElement;
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            yield return ContentElement;
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            // The scroll content takes its size from the inner menu content, which the children's
            // measure pass has just set.
            return ContentElement.Measured;
        }
    }

}
