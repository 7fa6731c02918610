/*
 * Creates the trailing accessory images of list rows and wraps row content so the accessory sits
 * beside it. WrapForAccessoryIfNeeded decides per item whether to wrap. The wrapper's constructor
 * then asks AccessoryElement for the accessory, which is built only when the platform wants custom
 * icons for that type. Each accessory image gets an error finder from
 * AccessoryImageVersionErrorFinders, whose height limit comes from MinSuggestedAccessoryHeight and
 * the enclosing list's minimum row height. The wrapper measures the accessory first, gives the
 * content the remaining width and pins the accessory to the right edge.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Navigation;
using System;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics.ListView
{
    static class AccessoryImageVersionErrorFinders
    {
        public static float ResolveMaxHeight(IElement accessoryElement, float rawMax)
        {
            // Uses the enclosing ListViewModel's MinimumRowHeight when one is found and
            // float.MaxValue otherwise, so with no list ancestor only rawMax limits the height.
            var availableHeightPoints = (float)(accessoryElement.FindAncestor<ListViewModel>(ErrorHandling.BreakPoint)?.MinimumRowHeight ?? (LinearMeasure)float.MaxValue);
            var availableHeightPixels = Math.Min(rawMax, availableHeightPoints);
            var scale = Screen.MainScreen.Scale;
            // The smaller limit is multiplied by the main screen's scale; e.g. rawMax 40, row
            // height 30 and scale 2 give 60.
            var availableHeightPixels2 = availableHeightPixels * scale;
            return availableHeightPixels2;
        }

        public static IImageVersionElementErrorFinder AccessoryMaxHeight(float maxHeight)
        {
            return ImageVersionErrorFinders.ElementMaxHeight(e => ResolveMaxHeight(e, maxHeight));
        }

        public static IImageVersionElementErrorFinder ImageVersionErrorFinder(AccessoryType accessoryType)
        {
            // Other, Submenu and InfoButton cap the image at 0.4, 1.0 and 0.7 times
            // MinSuggestedAccessoryHeight; e.g. a suggested height of 100 gives about 40, 100 and
            // 70. None gets an unimplemented finder, and any other value throws
            // NotSupportedException.
            switch (accessoryType)
            {
                case ListView.AccessoryType.None:
                    return new UnimplementedImageVersionErrorFinder();
                case ListView.AccessoryType.Other:
                    return AccessoryMaxHeight(FloatAdditions.MultiplyAndRound(ListViewAccessoryFactory.MinSuggestedAccessoryHeight, 0.4f, false));
                case ListView.AccessoryType.Submenu:
                    return AccessoryMaxHeight(ListViewAccessoryFactory.MinSuggestedAccessoryHeight);
                case ListView.AccessoryType.InfoButton:
                    return AccessoryMaxHeight(FloatAdditions.MultiplyAndRound(ListViewAccessoryFactory.MinSuggestedAccessoryHeight, 0.7f, false));
                default:
                    throw new NotSupportedException();
            }
        }
    }

    public class AccessoryWrapperElement : PairElement<IElement, IElement>
    {
        public override string CopyText() => First?.CopyText();

        public override bool UpdateContentFromModel() => this.First.UpdateContentFromModel();

        /// <summary>
        /// First is the row content from makeChild. Second is the accessory built for the item's
        /// accessory type, and its tap is routed to item.FrontEndAccessoryTapped.
        /// </summary>
        public AccessoryWrapperElement(IElement parent, Func<IElement,IElement> makeChild, IListItem item)
            : base(parent, makeChild, p => 
                ListViewAccessoryFactory.AccessoryElement(p, item.GetAccessoryType(), ()=>item.FrontEndAccessoryTapped()))
        {
            // A tap on the wrapper reports selection through item.FrontEndWasSelected.
            // SelectionAction can be replaced after construction.
            SelectionAction = elem => item.FrontEndWasSelected();
        }

        public override Color GetBackgroundColor()
        {
            // White is the fallback when there is no content element.
            return First?.GetBackgroundColor() ?? Color.White;
        }

        public override Color? GetSelectedBackgroundColor()
        {
            return First?.GetSelectedBackgroundColor();
        }

        public Action<AccessoryWrapperElement> SelectionAction { get; set; }

        /// <summary>
        /// The accessory is measured first against the full space, and the content gets only the
        /// width left over; e.g. 320 available with a 40-wide accessory leaves 280 for the content,
        /// at full height.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            (Second)?.Measure(internalAvailable);
            var secondSize = Second.SafeMeasured();
            var availableForFirst_XOnly = internalAvailable.Width - secondSize.Width;
            var availableForFirst = new SizeF(availableForFirst_XOnly, internalAvailable.Height);
            (First)?.Measure(availableForFirst);
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            // The wrapper takes the full available width and the height of its taller child.
            var width = available.Width;
            var height = new[] { First.SafeMeasured().Height, Second.SafeMeasured().Height }.Max();
            return new SizeF(width, height);
        }

        /// <summary>
        /// Every touch start is accepted. When the touch ends, SelectionAction runs with no check
        /// of where it ended.
        /// </summary>
        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches) => true;

        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            SelectionAction?.Invoke(this);
            return true;
        }

        public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            base.TouchesCancelled(locationsOfSortedTouches);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            // The children are listed before arranging so the second one can be found and moved
            // afterwards.
            var children = GetDefaultChildren().ToList();
            FamilyMeasureStrategiesN.AskingRow.UnadjustedArrangeChildren(internalSize, this, GetDefaultChildren());
            // this may be odd because we're not doing a measure strategy complex enough to count as N, but we can just move the 2nd over with the end of the 1st...
            if (children.Count > 1)
            {
                // The accessory is shifted so its right edge lands on the internal width; e.g. a
                // width of 320 with its right edge at 300 moves it right by 20.
                var second = children[1];
                var destinationX = second.Arranged.Right;
                second.TranslateArranged(internalSize.Width - destinationX, 0);
            }
        }
    }

    public static class ListViewAccessoryFactory
    {
        public const string InfoBitmapPath = "ListView.Info";
        public const string CheckmarkBitmapPath = "ListView.checkmark";
        public const string DrilldownBitmapPath = "ListView.drilldown";

        /// <summary>
        /// 14% of the screen's shorter pixel side, or 7% when multiple windows are likely, rounded
        /// through MultiplyAndRound and capped at the rounded ScreenCM value; e.g. a 1000-pixel
        /// shorter side on a single-window screen gives about 140 before the cap.
        /// </summary>
        public static int MinSuggestedAccessoryHeight { get {
            var screen = Screen.MainScreen;
            var size = screen.PixelSize;
            var likely = screen.LikelyToHaveMultipleWindows;
            var min = SizeAdditions.MinSide(size);
            var fraction = likely ? 0.07f : 0.14f;
            return Math.Min(min.MultiplyAndRound(fraction, 10), screen.ScreenCM().RoundToInt());
        } }

        public static IRectStrategyElement NewCheckMarkElement(IElement parent, IImageVersionElementErrorFinder errorFinder)
        {
            // The bitmap is loaded by its resource path and given the accessory's error finder, so
            // its image version is checked against the height limit.
            var element = parent.FromPath(CheckmarkBitmapPath);
            element.SetCustomErrorFunction(errorFinder);
            return element;
        }

        public static IRectStrategyElement NewDrillDownElement(IElement parent, IImageVersionElementErrorFinder errorFinder)
        {
            var element = parent.FromPath(DrilldownBitmapPath);
            element.SetCustomErrorFunction(errorFinder);
            return element;
        }

        public static IRectStrategyElement NewInfoButtonElement(IElement parent, IImageVersionElementErrorFinder errorFinder, Action pressAction)
        {
            var path = InfoBitmapPath;
            // The info button has invisible text and the info image. It is sized as a square of
            // MinSuggestedAccessoryHeight, and it returns the same error finder for every
            // requested width.
            var button = ButtonElements.Measuring(parent, AttributedString.SharedInvisibleAttributedString, path, pressAction, null, null, null); 
            button.ImageVersionErrorFinderGetter = requestedWidth => errorFinder;
            var size = MinSuggestedAccessoryHeight;
            button.Width=size; button.Height=size;
            return button;
        }

        public static IRectStrategyElement AccessoryElement(IElement parent, AccessoryType type, Action accessoryAction=null)
        {
            // The error finder is built before the platform check, so an unsupported type throws
            // NotSupportedException there even when no custom icon is wanted.
            var wantFrontEnd = WJOperatingSystem.Current.WantsCustomIconsOnListViewRows(type);
            var cb = AccessoryImageVersionErrorFinders.ImageVersionErrorFinder(type);
            // Stays null for None, or when the platform wants no custom icons; callers then get no
            // accessory element.
            IRectStrategyElement element = null;
            if (wantFrontEnd)
            {
                switch (type)
                {
                    case AccessoryType.None:
                        break;
                    case AccessoryType.Other:
                        element = NewCheckMarkElement(parent, cb);
                        break;
                    case AccessoryType.Submenu:
                        element = NewDrillDownElement(parent, cb);
                        break;
                    case AccessoryType.InfoButton:
                        element = NewInfoButtonElement(parent, cb, accessoryAction);
                        break;
                    default:
                        throw new BreakingException();
                }
            }
            // Any accessory that was created is placed with the CenterRight strategy.
            element?.SetRectStrategy(ChildRectStrategies.CenterRight);
            return element;
        }

        public static float AccessoryDX(AccessoryType type)
        {
            // Returns 2% of the screen's shorter pixel side, rounded, for every type except
            // Submenu, which gets 0; e.g. a 1080-pixel side gives 21.6 before rounding.
            var minSize = SizeAdditions.MinSide(Screen.MainScreen.PixelSize);
            switch (type)
            {
                case AccessoryType.None:
                    return (float)(minSize * 0.02f).RoundToFloat();
                case AccessoryType.Other:
                    return (float)(minSize * 0.02f).RoundToFloat();
                case AccessoryType.Submenu:
                    return 0;
                case AccessoryType.InfoButton:
                    return (float)(minSize * 0.02f).RoundToFloat();
                default:
                    throw new BreakingException();
            }
        }

        public static IElement WrapForAccessoryIfNeeded(IListViewModel model, IElement rawElement, IListItem item)
        {
            var accessoryType = item.GetAccessoryType();
            var frontendWantsAccessory = WJOperatingSystem.Current.WantsCustomIconsOnListViewRows(accessoryType);
            // Wrapping happens when the platform wants a custom icon for this type, or when the
            // front end doesn't handle cell selection and the wrapper's touch handling is needed.
            // A null element is returned unchanged.
            var weCanWrapAll = !WJOperatingSystem.Current.FrontEndHandlesCellSelection(model);
            if ((frontendWantsAccessory || weCanWrapAll) && rawElement != null)
            {
                // The wrapper takes the raw element's parent and reuses the existing element as
                // its content instead of building a new one.
                return new AccessoryWrapperElement(rawElement.GetParent(), _=>rawElement, item);
            }
            else
            {
                return rawElement;
            }
        }
    }
}
