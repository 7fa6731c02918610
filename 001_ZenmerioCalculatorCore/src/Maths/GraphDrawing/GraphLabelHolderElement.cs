/*
 * A column element that shows graph labels as expression content children and offers copy support.
 * PrepareGraphLabels updates existing children in place, adds new ones or removes spare ones to
 * match the label count, then measures against the parent's limit. InvalidateSizing only raises a
 * flag for the next update. Copy works only while copy text is set: it enables the copy action,
 * and a copy-paste gesture recognizer is created on demand, offered as the only touch handler and
 * made to open the menu when it changes state.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using System.Collections.Generic;
using System.Drawing;
using static Zenmerio.Calculator.Core.Expressions.TextExpressionUIStates;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
    {
    public partial class GraphLabelHolderElement : ColumnElement<DummyTreeOwningExpressionContentElement>, IGestureRecognizerListener, IGetNativeObject
        {
        /// <summary>
        /// Only sets a flag. The re-measure itself happens on the next update.
        /// </summary>
        /// <summary>
        /// Set when the labels must be measured again on the next update.
        /// </summary>
        public bool ForceReloadNextUpdate { get; set; }

        /// <summary>
        /// While null, the copy action is refused and no gesture recognizer is offered.
        /// </summary>
        string _CopyText;

        IGestureRecognizer _CopyPasteRecognizer;

        public void InvalidateSizing()
            {
            ForceReloadNextUpdate = true;
            }

        public override void FontSizeSettingChangedLocal ()
            {
            base.FontSizeSettingChangedLocal();
            InvalidateSizing();
            }

        public GraphLabelHolderElement(ILabeledGraphElement parent)
                : base(parent, FamilyMeasureStrategiesN.SpacedAskingColumn())
            {
            // The reload flag starts raised, so the first update measures the labels.
            InvalidateSizing();
            MinWidth = 1;
            MinHeight = 1;
            CreateChildren(this, parent);
            }

        public void PrepareGraphLabels(List<List<IExpressionUIState>> labels, ILabeledGraphElement parent)
            {
            CommonFont font = CommonFonts.TextFont();
            Color color = Color.Black;
            int nLabels = labels.Count;
            int nChildren = Children.Count;
            // Children at an existing index are updated with later invalidation; labels beyond the
            // current child count get new children.
            for (int iLabel = 0; iLabel < nLabels; iLabel++)
                {
                var label = labels[iLabel];
                if (iLabel < nChildren)
                    {
                    Children[iLabel].PrepareUpdate(label, InvalidationTimes.Later);
                    }
                else
                    {
                    var newElement = new DummyTreeOwningExpressionContentElement(this, label, null, ExpressionTouchHandlings.None);
                    Children.Add(newElement);
                    }
                }
            // Drops trailing children, so 3 children with 2 labels loses the one at index 2.
            while (Children.Count > nLabels)
                {
                Children.Remove(Children[nLabels]);
                }
            // The layout tree is cleared before measuring so the new or changed children are
            // measured afresh, within a size the parent derives from its own arranged size.
            this.ClearLayoutTree();
            var parentSize = parent.Arranged.Size;
            var maxSize = parent.GetLabelHolderMaxSize(parentSize);
            Measure(maxSize);
            return;
            }

        public override string CopyText()
            {
            return _CopyText;
            }

        public void SetCopyText(string text)
            {
            _CopyText = text;
            }

        public override bool CanPerform(EditAction action)
            {
            if (action == EditAction.Copy)
                {
                return _CopyText != null;
                }
            else
                {
                return base.CanPerform(action);
                }
            }

        /// <summary>
        /// Created once, on the first read while copy text is set, and kept afterwards; it reads as
        /// null whenever the copy text is null.
        /// </summary>
        private IGestureRecognizer CopyPasteRecognizer
            {
            get
                {
                if (_CopyText != null)
                    {
                    if (_CopyPasteRecognizer == null)
                        {
                        _CopyPasteRecognizer = GestureRecognizers.CopyPaste(this);
                        }
                    return _CopyPasteRecognizer;
                    }
                return null;
                }
            }

        /// <summary>
        /// Lazily yields one child whose label states are styled from the graph element with empty
        /// text in black.
        /// </summary>
        static IEnumerable<DummyTreeOwningExpressionContentElement> CreateChildren(IElement parent, ILabeledGraphElement grandparent)
            {
            var states = ILabeledGraphElementAdditions.CreateStyledGraphLabelStates(grandparent, "", Color.Black);
            var child = new DummyTreeOwningExpressionContentElement(parent, states, null, ExpressionTouchHandlings.None);
            yield return child;
            }

        public override IEnumerable<ITouchHandler> GetTouchHandlers()
            {
            var recognizer = CopyPasteRecognizer;
            if (recognizer != null)
                {
                yield return recognizer;
                }
            }
        
        public void GestureRecognizerChangedState(GestureRecognizer recognizer)
            {
            // Compared against the property, so no menu appears while the copy text is null.
            if (recognizer == CopyPasteRecognizer)
                {
                this.ShowCopyPasteMenu(this.Bounds());
                }
            }
        }
    }
