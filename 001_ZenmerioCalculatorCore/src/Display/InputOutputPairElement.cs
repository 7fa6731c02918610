/*
 * Shows one calculator history row: an input expression stacked above its output expression, both
 * built on first use from the row's list item and then cached. Measuring gives each part the full
 * width and unbounded height, then sums their heights. Arranging places the input at the top and
 * the output directly below it, using those measured heights, so measuring must come first. Taps
 * near the left or right edge are passed to the list item as button presses. ClearOutputs drops
 * the cached output element, so the next access rebuilds it from the item's current outputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.ListView;

namespace Zenmerio.Calculator.Core.Display
    {
    internal partial class InputOutputPairElement
        : BorderedElement, IGestureRecognizerListener, IGetNativeObject
        {
        /// <summary>
        /// Deletes this row through the nearest ListViewModel ancestor; an element not inside one
        /// does nothing.
        /// </summary>
        public void DeleteRequested()
            {
            var maybeListViewModel
                = this.FindAncestor<ListViewModel>();
            if(maybeListViewModel == null)
                { return; }
            var listViewModel
                = maybeListViewModel;
            listViewModel.DeleteRowContainingElement(this);
            }

        public override Zenmerio.Common.Commands.ICommonMenu GetLocalRightClickMenu()
            {
            var menu
                = Menus.CalculatorMenus.InputOutputPair(this);
            return menu;
            }

        /// <summary>
        /// Reads through to the list item on every access, so it always shows the item's current
        /// list.
        /// </summary>
        List<IExpressionUIState> Inputs
            {
            get
                {
                return ListItem.Inputs;
                }
            }

        /// <summary>
        /// Only the output element is discarded; the input element stays cached.
        /// </summary>
        public void ClearOutputs()
            {
            _OutputDrawingElement = null;
            }

        public List<IExpressionUIState> GetOutputs(bool requireNotNull)
            {
            return ListItem.GetOutputs(requireNotNull);
            }

        /// <summary>
        /// The newest input is the last entry. An empty list makes Last throw, while a null last
        /// entry gives null.
        /// </summary>
        public string CopyInput()
            {
            var maybeLast = Inputs.Last();
            var result = maybeLast?.CopyText();
            return result;
            }
        
        /// <summary>
        /// Unlike CopyInput, a null or empty output list gives null here instead of throwing.
        /// </summary>
        public string CopyOutput()
            {
            var outputs = GetOutputs(false);
            var maybeLast = outputs?.LastOrDefault();
            var result = maybeLast?.CopyText();
            return result;
            }

        /// <summary>
        /// Builds one label from the last input and the last output, both asked with tryHard set.
        /// For input "2+3" and output "5", the label is "2+3 equals 5".
        /// </summary>
        public override AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
            {
            var input = Inputs.Last();
            var outputs = GetOutputs(true);
            var output = outputs?.LastOrDefault();
            var inputText = input.GetAccessibilityInfo(tryHard: true).GetAccessibilityLabel();
            var outputText = output.GetAccessibilityInfo(tryHard: true).GetAccessibilityLabel();
            var result = AccessibilityInfos.Label(inputText + " equals " + outputText, true);
            return result;
            }

        /// <summary>
        /// Built once, wrapping the whole input list with expression touch handling set to None;
        /// taps on the row go through this element's own TapRecognizer.
        /// </summary>
        public IElement InputDrawingElement
            {
            get
                {
                if(_InputDrawingElement == null)
                    {
                    var inputs = Inputs;
                    _InputDrawingElement
                        = ExpressionElementFactories.WrappedSwitchableExpressionContentElement
                            (
                            this,
                            inputs,
                            null,
                            ExpressionTouchHandlings.None
                            );
                    }
                return _InputDrawingElement;
                }
            }

        public IElement OutputDrawingElement
            {
            get
                {
                if(_OutputDrawingElement == null)
                    {
                    // Asks for non-null outputs and takes the last entry, so at least one output
                    // must exist; CanMeasure checks for this. Whether that last output is a list
                    // decides the wrapper below.
                    var outputs = GetOutputs(true);
                    var last = outputs.Last();
                    var isList = last.IsList;
                    var outputDrawingElement
                        = ExpressionElementFactories.WrappedSwitchableExpressionContentElement
                            (
                            this,
                            outputs,
                            null,
                            ExpressionTouchHandlings.None
                            );
                    // List results get a vertically scrolling wrapper around the built element.
                    // Other results use the built element directly. The wrapper is as tall as
                    // its content: the output is measured with unbounded height, which a wrapper
                    // filling what it is offered took whole, so the row had no finite height.
                    if(isList)
                        {
                        var scrollDirection = ScrollDirection.Vertical;
                        _OutputDrawingElement
                            = new ExpressionElement<DummyTreeOwningExpressionContentElement>
                                (
                                this,
                                outputDrawingElement,
                                scrollDirection
                                )
                                { VerticalExpandToFillAvailableIfScrolling = false };
                        }
                    // The field can still be null here only for a result that is not a list.
                    if(_OutputDrawingElement == null)
                        { _OutputDrawingElement = outputDrawingElement; }
                    }
                return _OutputDrawingElement;
                }
            }

        /// <summary>
        /// Input comes before output, matching the top-to-bottom order used by ArrangeInputOutput.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
            {
            yield return InputDrawingElement;
            yield return OutputDrawingElement;
            }

        public void GestureRecognizerChangedState(GestureRecognizer recognizer)
            {
            // Only the Fired state of this element's own tap recognizer is handled.
            var myTapRecognizer = TapRecognizer;
            if (recognizer == myTapRecognizer)
                {
                if (myTapRecognizer.State == GestureRecognizerState.Fired)
                    {
                    var location = myTapRecognizer.GetRecentLocation();
                    var x = location.X;
                    var width = Arranged.Width;
                    var ioPair = ListItem;
                    // The row splits into three zones by tap x. With width 200, x = 50 (below 60)
                    // is a left press, x = 150 (above 140) is a right press, and taps from 60 to
                    // 140 are ignored.
                    if (x < width * 0.3f)
                        { ioPair.LeftButtonPressed(); }
                    else if (x > width * 0.7f)
                        { ioPair.RightButtonPressed(); }
                    }
                }
            }

        TapGestureRecognizer _TapRecognizer;

        /// <summary>
        /// Created on first use, one per element, and handed this element, which implements
        /// IGestureRecognizerListener.
        /// </summary>
        TapGestureRecognizer TapRecognizer
            {
            get
                {
                if(_TapRecognizer == null)
                    {
                    _TapRecognizer
                        = new TapGestureRecognizer(this);
                    }
                return _TapRecognizer;
                }
            }

        public override IEnumerable<ITouchHandler> GetTouchHandlers()
            {
            yield return TapRecognizer;
            }

        /// <summary>
        /// The history row this element shows.
        /// </summary>
        public InputOutputPairListItem ListItem { get; set; }

        /// <summary>
        /// Padding is a proportional thickness of 0.6 mm on the bordered base element.
        /// </summary>
        public InputOutputPairElement(IElement parent, InputOutputPairListItem ioPair)
            : base(parent)
            {
            ListItem = ioPair;
            Padding = ThicknessF.ProportionalThicknessMM(0.6f);
            }

        /// <summary>
        /// Uses the heights already stored by measuring; nothing is measured here. Example: input
        /// height 40 and output height 60 put the input at y 0 to 40 and the output at y 40 to 100.
        /// </summary>
        void ArrangeInputOutput(float width)
            {
            var inputElement = InputDrawingElement;
            var outputElement = OutputDrawingElement;
            float inputHeight = inputElement.Measured.Height;
            float outputHeight = outputElement.Measured.Height;
            inputElement.Arrange(new RectangleF(0, 0, width, inputHeight));
            outputElement.Arrange(new RectangleF(0, inputHeight, width, outputHeight));
            }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
            {
            ArrangeInputOutput(internalSize.Width);
            }

        public Color TextColor
            {
            get
                {
                return SettingsAdditions.CalculatorHistoryTextColor();
                }
            }

        /// <summary>
        /// Uses the first input's BackgroundColor, passed to EmergencyBackup together with the
        /// history background setting.
        /// </summary>
        public override Color GetBackgroundColor()
            {
            var ioPair = ListItem;
            var inputs = ioPair.Inputs;
            var firstInput = inputs.First();
            var backgroundColor = AnyType.EmergencyBackup(firstInput.BackgroundColor, SettingsAdditions.CalculatorHistoryBackgroundColor());
            return backgroundColor;
            }

        /// <summary>
        /// Measures only when the element has no layout yet. Later calls reuse that earlier result,
        /// even if they pass a different width.
        /// </summary>
        void MeasureInput(float width)
            {
            var inputElement = InputDrawingElement;
            if(!inputElement.HasLayout)
                {
                // float.MaxValue as the height lets the expression take its natural height, with
                // no limit from the row.
                var height = float.MaxValue;
                inputElement.Measure(width, height);
                }
            }

        void MeasureOutput(float width)
            {
            var outputElement = OutputDrawingElement;
            if(!outputElement.HasLayout)
                {
                var height = float.MaxValue;
                outputElement.Measure(width, height);
                }
            }

        /// <summary>
        /// Makes sure the input is measured, then reads its height; OutputHeight does the same for
        /// the output.
        /// </summary>
        public float InputHeight(float width)
            {
            MeasureInput(width);
            var inputElement = InputDrawingElement;
            var result = inputElement.Measured.Height;
            return result;
            }

        public float OutputHeight(float width)
            {
            MeasureOutput(width);
            var outputElement = OutputDrawingElement;
            var result = outputElement.Measured.Height;
            return result;
            }

        public float ContentHeight(float width)
            {
            var inputHeight = InputHeight(width);
            var outputHeight = OutputHeight(width);
            var result = inputHeight + outputHeight;
            return result;
            }

        /// <summary>
        /// Vertical offset that centres the content in the arranged internal area. Example:
        /// internal height 120 and content height 100 give (120 - 100) / 2 = 10. Content taller
        /// than the area throws InvalidOperationException.
        /// </summary>
        public float ContentY
            {
            get
                {
                var height = (float)this.InternalArrangedHeight();
                var width = (float)this.InternalArrangedWidth();
                var contentHeight = ContentHeight(width);
                var contentY = (height - contentHeight) / 2;
                if (contentY < 0)
                    { throw new InvalidOperationException(); }
                return contentY;
                }
            }

        public override void MeasureChildren(SizeF internalAvailable)
            {
            var width = internalAvailable.Width;
            MeasureInput(width);
            MeasureOutput(width);
            }

        /// <summary>
        /// Uses the whole available width. The height is the sum of the two parts; the calls to
        /// InputHeight and OutputHeight reuse the layouts from MeasureChildren.
        /// </summary>
        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
            {
            MeasureChildren(internalAvailable);
            var width = internalAvailable.Width;
            var inputHeight = InputHeight(width);
            var outputHeight = OutputHeight(width);
            var height = inputHeight + outputHeight;
            var result = new SizeF(width, height);
            return result;
            }

        /// <summary>
        /// The row is measurable only once its item has a non-null last output. Without one,
        /// OutputDrawingElement could not be built.
        /// </summary>
        public override bool CanMeasure()
            {
            var outputs = ListItem.GetOutputs(false);
            var last = outputs?.LastOrDefault();
            return last != null;
            }
        }
    }
