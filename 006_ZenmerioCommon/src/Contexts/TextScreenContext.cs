/*
 * Shows one block of text in a vertical scroll view. The text comes from a getter that runs each
 * time Text is read, so every creation or reload of the text element uses the getter's current
 * result. If the getter throws, a fixed message is shown instead. The title bar, an optional
 * right-button action and an optional ad preference are plain settable values that the overrides
 * return. Assigning Text replaces the getter with one that returns that fixed string.
 */
using System;
using System.Linq;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Framework;
using Zenmerio.Calculator.Resources;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Contexts {

    public class TextScreenContext : ActionScreenContext {

        public Func<string> TextGetter { get; set; }

        public FuzzyBool? WantsAdOverride { get; set; }

        public string Text {
            get {
                try {
                    return TextGetter();
                }
                catch {
                    // A null TextGetter also ends up here, because invoking a null delegate throws
                    // NullReferenceException.
                    return "Whoops, text is missing! Please report to the email in settings.";
                }
            }
            set {
                TextGetter = () => {
                    return value;
                };
            }
        }

        public TitleBarInfo TitleBarInfo { get; set; }

        TextElement _CacheTextElement { get; set; }

        /// <summary>
        /// Also caches the new element as _CacheTextElement
        /// </summary>
        TextElement CreateTextElement() {
            // The getter runs here, on every element creation and every Reload.
            string t = Text;
            var t2 = new TextElement(null, t, CommonFonts.TextScreenFont(float.NaN), System.Drawing.Color.Black,
                HorizontalAlignmentEnum.Left, VerticalAlignmentEnum.Top, true);
            // The element fills the available width and does not shrink its text, so long text
            // keeps its font size and relies on the vertical scroll container.
            t2.ExpandsMeasuredWidthToFill = true;
            t2.ShrinkTextToFit = false;
            t2.SetPadding(ThicknessF.ProportionalThicknessCM(0.2f));
            _CacheTextElement = t2;
            return t2;
        }

        public override bool Reload() {
            // Rebuilds the text element from the getter's current result and stores it in
            // _CacheTextElement.
            CreateTextElement();
            return true;
        }

        protected override IElement CreateElement() {
            // The scroll container calls this factory for its content, so each content build makes
            // a new text element.
            Func<ScrollContentWrapperElement<TextElement>, TextElement> f =
                (scr) => {
                    return CreateTextElement();
                };
            return ScrollElements.Create(null, ScrollDirection.Vertical, f);
        }


        public TextScreenContext(Func<string> textGetter, TitleBarInfo info,
            Action<TextScreenContext> rightButtonPress) {
            TextGetter = textGetter;
            TitleBarInfo = info;
            RightButtonPressAction = rightButtonPress;
        }

        /// <summary>
        /// A null title gives the title bar CreateTitleBarInfo makes for no titles.
        /// </summary>
        public TextScreenContext(Func<string> textGetter, string title)
            : this(textGetter, title == null ? CreateTitleBarInfo() : CreateTitleBarInfo(title), null) {
        }

        /// <summary>
        /// Captures a fixed string; a null title takes the no-titles path of CreateTitleBarInfo.
        /// </summary>
        public TextScreenContext(string text, string title = null)
            : this(() => text, title) {
        }

        public static TextScreenContext FromPath(string resourcePath, string title) {
            // The resource is read each time the screen asks for its text, not here.
            Func<string> func = () => CalculatorResourceProvider.StringFromFile(resourcePath);
            return new TextScreenContext(func, CreateTitleBarInfo(title), null);
        }

        public static TitleBarInfo CreateTitleBarInfo(params string[] possibleTitles) {
            // No titles gives an empty-titled bar on platforms whose back button sits in the title
            // bar, and null everywhere else.
            if (possibleTitles == null || possibleTitles.Count() == 0) {
                if (WJOperatingSystem.Current.GetBackButtonType() == BackButtonType.TitleBar) {
                    return TitleBarInfos.FromTitles("");
                }
                else {
                    return null;
                }
            }
            else {
                return TitleBarInfos.FromTitles(possibleTitles);
            }
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
            return TitleBarInfo;
        }

        public override ReloadType GetDefaultReloadTypeOnResume() {
            return ReloadType.Full;
        }

        public Action<TextScreenContext> RightButtonPressAction { get; set; }

        public override void RightButtonPressed() {
            if (RightButtonPressAction != null) {
                RightButtonPressAction(this);
            }
        }

        public override FuzzyBool WantsAd() {
            FuzzyBool? wantsAdOverride = WantsAdOverride;
            // Without an override, the base class decides whether an ad is wanted.
            if (!wantsAdOverride.HasValue) {
                return base.WantsAd();
            }
            return wantsAdOverride.Value;
        }
    }
}
