/*
 * Displays an editable math expression by owning a switchable layout tree with one node per
 * candidate expression state, plus a cursor child, and sending measuring, arranging, drawing and
 * touch work to that tree. The constructor builds the nodes through CreateNodes and wraps them in
 * LayoutNode, which nearly every other member reads, so it must exist before any layout or
 * drawing. Touches pass an operating-system scroll gate, then base handling, then cursor moves on
 * the stored context and magnifier forwarding. Copy-paste and long-press recognizers are created
 * lazily from the TouchHandling flags, and ShowingEditMenu controls the highlight drawn in
 * LocalDraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;

using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
    public partial class DummyTreeOwningExpressionContentElement : ScrollContentElement, IExpressionContentElement, IGestureRecognizerListener
    {
        /// <summary>
        /// Read from LayoutNode on every access rather than cached, so it follows whatever state
        /// the layout node currently reports.
        /// </summary>
        public IExpressionUIState ExpressionUIState
        {
            get
            {
                return LayoutNode.GetExpressionUIState();
            }
        }

        public IExpressionUIState GetExpressionUIState()
        {
            return ExpressionUIState;
        }

        public IDrawerModel GetDrawerModel()
        {
            return GetSpecificDrawerModel();
        }

        /// <summary>
        /// The expression state itself serves as the drawer model, so GetDrawerModel and
        /// GetSpecificDrawerModel both return ExpressionUIState.
        /// </summary>
        public IDrawerModel GetSpecificDrawerModel()
        {
            return GetExpressionUIState();
        }

        public RectangleF GetNailTarget()
        {
            return Measured.ToRectangleF();
        }

        /// <summary>
        /// The parent is returned only when it is stylable; any other parent gives null through the
        /// as cast.
        /// </summary>
        IStylable IGetParent<IStylable>.GetParent()
        {
            return GetParent() as IStylable;
        }

        public IDrawer GetDrawer()
        {
            return null;
        }

        public bool IsText()
        {
            return GetExpressionUIState().IsText();
        }

        public void SetStyleSheet(IStyleSheet sheet)
        {
            GetExpressionUIState().SetStyleSheet(sheet);
        }

        public float GetMinAscent()
        {
            return LayoutNode.GetMinAscent();
        }

        /// <summary>
        /// When there is no current state the result is the empty string rather than null.
        /// </summary>
        public override string CopyText()
        {
            var state = ExpressionUIState;
            var rtn = "";
            if (state != null)
            {
                rtn = state.CopyText();
            }
            return rtn;
        }

        public virtual RectangleF CopyPasteBounds()
        {
            return LayoutNode.CopyPasteBounds();
        }

        public float GetMinDescent()
        {
            return LayoutNode.GetMinDescent();
        }

        /// <summary>
        /// Null for scaled copies made by GetUnarrangedScaledElement; the members that act on it
        /// check for null or use an as cast first.
        /// </summary>
        private ICurrentExpressionContext _Context;

        /// <summary>
        /// Set by CreateCursor in the constructor, so it is non-null after construction unless
        /// reassigned.
        /// </summary>
        internal CursorElement Cursor { get; set; }

        public ExpressionTouchHandling TouchHandling { get; set; }

        public ISwitchableExpressionUIStateLayoutNode LayoutNode { get; set; }

        /// <summary>
        /// Only replaces the Cursor property; attaching the cursor as a native child happens later
        /// in UpdateCursor or AddNativeCursorIfNeeded.
        /// </summary>
        public void CreateCursor(CursorState state)
        {
            var cursorColor = CommonColors.Cursor;
            var cursor = new CursorElement(this, cursorColor, state);
            Cursor = cursor;
        }

        /// <summary>
        /// Builds one layout node per candidate state, in input order, each with its own content
        /// element created with this element as parent and the given context.
        /// </summary>
        public List<IExpressionUIStateLayoutNode> CreateNodes(IEnumerable<IExpressionUIState> possibleStates, ICurrentExpressionContext context)
        {
            var nodes = new List<IExpressionUIStateLayoutNode>();
            foreach (var state in possibleStates)
            {
                var childElement = ExpressionElementFactories.DefaultExpressionContentElement(this, state, context);
                nodes.Add(new ExpressionUIStateLayoutNode(FamilyDrawers.Default, state, childElement));
            }
            return nodes;
        }

        /// <summary>
        /// Touch handlers added beside the element's own recognizers.
        /// </summary>
        public List<ITouchHandler> AdditionalTouchHandlers { get; set; }

        /// <summary>
        /// Set once the cursor has been returned as a child.
        /// </summary>
        private bool HaveEverReturnedCursorChild { get; set; }

        /// <summary>
        /// possibleStates must be non-empty, since First() throws on an empty sequence. It is
        /// enumerated twice, once to pick the initial cursor state from the first state and once in
        /// CreateNodes. The cursor is created before the nodes.
        /// </summary>
        public DummyTreeOwningExpressionContentElement(IElement parent, IEnumerable<IExpressionUIState> possibleStates, ICurrentExpressionContext context, ExpressionTouchHandling touchHandling) : base(parent)
        {
            AdditionalTouchHandlers = new List<ITouchHandler>();
            _Context = context;
            TouchHandling = touchHandling;
            var initialCursorState = possibleStates.First().HasEditingDescendant() ? CursorState.BlinkingOnLong : CursorState.Off;
            CreateCursor(initialCursorState);
            var nodes = CreateNodes(possibleStates, context);
            LayoutNode = new SwitchableExpressionUIStateLayoutNode(nodes);
        }

        /// <summary>
        /// Forwards to Cursor, so it needs a non-null cursor in both directions.
        /// </summary>
        public CursorState CursorState
        {
            get
            {
                return Cursor.State;
            }
            set
            {
                Cursor.State = value;
                var me = CursorState;
            }
        }

        public TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
        {
            return LayoutNode.GetCursorInfoForLocation(touchLocation);
        }

        public override Color GetBackgroundColor()
        {
            return this.GetBackgroundColorViaSS();
        }

        /// <summary>
        /// Lays out again inside the current Arranged rectangle. The tree is cleared first so
        /// cached sizes are not reused, then measured at the arranged size, arranged into the same
        /// rectangle, and the cursor is repositioned. When IsSane rejects the size with limit
        /// 100000f, nothing changes.
        /// </summary>
        public void ReLayoutInPlace(bool invalidate)
        {
            //Reset the widths and heights
            //Layout again in place
            var arranged = Arranged;
            if (arranged.Size.IsSane(false, 100000f))
            {
                LayoutNode.ClearLayoutTree(ElementChildTypes.All);
                DoUnadjustedMeasure(arranged.Size);
                Arrange(arranged);
                LayoutCursor();
                if (invalidate)
                {
                    Invalidate(Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDraw);
                    Cursor?.Invalidate();
                }
            }
        }

        /// <summary>
        /// Measuring is entirely delegated, and the element's own size is then taken directly from
        /// LayoutNode.Measured.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            LayoutNode.Measure(internalAvailable);
        }

        protected override void ClearWidthsAndHeights()
        {
            LayoutNode.ClearLayoutTree(ElementChildTypes.All);
            base.ClearWidthsAndHeights();
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var rtn = LayoutNode.Measured;
            return rtn;
        }

        /// <summary>
        /// The cursor frame is read from the arranged layout node, so the cursor is laid out only
        /// after the node is arranged.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            LayoutNode.Arrange(internalSize.ToRectangleF());
            LayoutCursor(adjustForPadding: true);
        }

        /// <summary>
        /// The layout node is arranged in internal coordinates and then shifted by this element's
        /// DXY offset before the base class adjusts the child frames.
        /// </summary>
        protected override void AdjustChildFrames()
        {
            LayoutNode.TranslateArranged(this.DXY());
            base.AdjustChildFrames();
        }

        public IStyleSheet GetStyleSheet()
        {
            return ExpressionUIState.GetStyleSheet();
        }

        /// <summary>
        /// Builds a detached, magnified copy: a cloned state with a magnified style sheet, a
        /// single-state element with a null context and no touch handling, and the cursor forced
        /// on. The minimum size scales the arranged size, for example 200×50 at scale 1.5 gives
        /// 300×75.
        /// </summary>
        public override IElement GetUnarrangedScaledElement(IElement parent, float scale)
        {
            var state = ExpressionUIState;
            var myStyle = GetStyleSheet();
            var newStyle = myStyle.Magnified(scale);
            var newState = state.CloneExpressionUIState();
            newState.SetStyleSheet(newStyle);
            var states = Enumerables.Singleton(newState);
            var rtn = new DummyTreeOwningExpressionContentElement(parent, states, null, ExpressionTouchHandlings.None);
            var realSize = new SizeF(Arranged.Width * scale, Arranged.Height * scale);
            rtn.CursorState = CursorState.On;
            rtn.MinWidth = realSize.Width;
            rtn.MinHeight = realSize.Height;
            return rtn;
        }

        /// <summary>
        /// While the edit menu is showing, the whole bounds are filled first and the copy-paste
        /// area is highlighted on top when its bounds are finite. The colour pair is chosen by
        /// whether the background is dark or transparent. The layout node then draws over the
        /// shading.
        /// </summary>
        public override void LocalDraw(GraphicsContext g)
        {
            if (ShowingEditMenu)
            {
                var all = this.Bounds();
                var copyPasteBounds = CopyPasteBounds();
                var darkBackground = GetBackgroundColor().IsDarkOrTransparent();
                var backgroundColor = darkBackground ? CalculatorColors.DarkCopyPasteBackground : CalculatorColors.LightCopyPasteBackground;
                var foregroundColor = darkBackground ? CalculatorColors.DarkCopyPasteForeground : CalculatorColors.LightCopyPasteForeground;
                g.DrawAndFillRectangle(all, 0, backgroundColor, backgroundColor);
                if (RectangleFAdditions.IsFinite(copyPasteBounds))
                {
                    g.DrawAndFillRectangle(copyPasteBounds, 0, foregroundColor, foregroundColor);
                }
            }
            var layoutNode = LayoutNode;
            layoutNode.GetHorizontalAlignmentViaSS();
            layoutNode.LocalDraw(g);
        }

        /// <summary>
        /// Positioning is left to the layout node, whose frames were already shifted by DXY in
        /// AdjustChildFrames.
        /// </summary>
        protected override void AdjustDrawingPosition(GraphicsContext g)
        {
            //Do nothing --- all positioning is done in LocalDraw
            return;
        }

        protected override void RestoreDrawingPosition(GraphicsContext g)
        {
            //Do nothing --- all positioning is done in LocalDraw
            return;
        }

        /// <summary>
        /// Clears the base layout and then the owned layout tree, so neither keeps stale sizes.
        /// </summary>
        public override void ClearLayout(bool includingWidthAndHeightProperties = true)
        {
            base.ClearLayout(includingWidthAndHeightProperties);
            LayoutNode.ClearLayoutTree(ElementChildTypes.All);
        }

        /// <summary>
        /// While scrolling on a platform that is not smart about scroll touches, the touch is
        /// declined with false and the inner handler never runs; otherwise the inner handler's
        /// result is returned.
        /// </summary>
        public bool OperatingSystemSensitiveTouchHandle(List<PointF> locationsOfSortedTouches, Func<List<PointF>, bool> innerHandler)
        {
            if (IsScrolling() && !WJOperatingSystem.Current.IsSmartAboutScrollTouches())
            {
                return false;
            }
            return innerHandler(locationsOfSortedTouches);
        }

        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            return OperatingSystemSensitiveTouchHandle(locationsOfSortedTouches, InnerTouchesBegan);
        }

        public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            return OperatingSystemSensitiveTouchHandle(locationsOfSortedTouches, InnerTouchesMoved);
        }

        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            return OperatingSystemSensitiveTouchHandle(locationsOfSortedTouches, InnerTouchesEnded);
        }

        /// <summary>
        /// The base handles the touch first, then the native hit region is enlarged for the drag.
        /// The non-short-circuit | makes HandleTouches run even when the base already handled the
        /// touch.
        /// </summary>
        public bool InnerTouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            var handled = base.TouchesBegan(locationsOfSortedTouches);
            ExpandHitRect();
            return handled | HandleTouches(locationsOfSortedTouches);
        }

        public bool InnerTouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            // The | operators make the base, cursor and magnifier handlers all run on every move,
            // whatever the earlier results.
            return base.TouchesMoved(locationsOfSortedTouches) | HandleTouches(locationsOfSortedTouches) | HandleMagnifyingGlassTouches(locationsOfSortedTouches);
        }

        /// <summary>
        /// Restores the normal hit region that InnerTouchesBegan enlarged, before the final cursor
        /// move.
        /// </summary>
        public bool InnerTouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            var handled = base.TouchesEnded(locationsOfSortedTouches);
            ReturnToNormalHitRect();
            return handled | HandleTouches(locationsOfSortedTouches);
        }

        /// <summary>
        /// Restores the hit region without moving the cursor.
        /// </summary>
        public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            ReturnToNormalHitRect();
            base.TouchesCancelled(locationsOfSortedTouches);
        }

        /// <summary>
        /// Moves the cursor only when a context exists, TouchHandling.MovesCursor is set, scrolling
        /// does not block it and exactly one touch is down, so multi-touch is ignored. The touch
        /// point is shifted by DXY into layout-node coordinates. If the node finds a cursor
        /// position there, a MoveCursorToCommand runs on the context and true is returned.
        /// </summary>
        private bool HandleTouches(List<PointF> locationsOfSortedTouches)
        {
            var context = _Context;
            var touchHandling = TouchHandling;
            bool rtn = false;
            if (context != null)
            {
                bool scrolling = IsScrolling();
                bool smartAboutScrollTouches = WJOperatingSystem.Current.IsSmartAboutScrollTouches();
                if (touchHandling.MovesCursor)
                {
                    if (smartAboutScrollTouches || !scrolling)
                    {
                        if (locationsOfSortedTouches.Count == 1)
                        {
                            var location = locationsOfSortedTouches[0].Minus(this.DXY());
                            var info = LayoutNode.GetCursorInfoForLocation(location);
                            if (!info.IsNone())
                            {
                                rtn = true;
                                new MoveCursorToCommand(info.Index).ExecuteAndUpdate(context, null);
                            }
                        }
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Does nothing until the element has a native counterpart.
        /// </summary>
        private void ExpandHitRect(ThicknessF outset)
        {
            var nativeElement = GetNativeElement();
            if (nativeElement != null)
            {
                WJOperatingSystem.Current.TryExpandTouchRegion(nativeElement, outset, true);
            }
        }

        private void ExpandHitRect()
        {
            var outset = ThicknessF.ProportionalThicknessCM(0f, 1.5f);
            ExpandHitRect(outset);
        }

        private void ReturnToNormalHitRect()
        {
            // Passes a NaN thickness to the same call to return the touch region to normal.
            var outset = ThicknessF.NaN();
            ExpandHitRect(outset);
        }

        public RectangleF GetCursorFrame(bool adjustForMyPadding)
        {
            return LayoutNode.GetCursorFrame(adjustForMyPadding);
        }

        /// <summary>
        /// Accepts every state.
        /// </summary>
        public bool CanUpdate(IExpressionUIState state)
        {
            return true;
        }

        /// <summary>
        /// Unlike the single-state overload, this one uses the caller's context and does not update
        /// the cursor.
        /// </summary>
        public void PrepareUpdate(List<IExpressionUIState> states, InvalidationTime invalidate, ICurrentExpressionContext context = null)
        {
            LayoutNode.PrepareUpdate(states, invalidate, this, context);
        }

        public void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
        {
            // The node is prepared before the cursor is updated, because the cursor frame comes
            // from the layout node.
            LayoutNode.PrepareUpdate(state, invalidate, this, _Context);
            UpdateCursor(state, invalidate);
        }

        /// <summary>
        /// The keyboard context is read from the source element, which must be of this type.
        /// </summary>
        public override ExternalKeyboardStrategy GetExternalKeyboardStrategy()
        {
            return ExternalKeyboardStrategies.PassThroughTo(source => (source as DummyTreeOwningExpressionContentElement)._SystemKeyboardKeypressContext);
        }

        /// <summary>
        /// A non-null value means the element wants the system keyboard; TryHideSystemKeyboard
        /// clears it.
        /// </summary>
        private IExternalKeyboard _SystemKeyboardKeypressContext;

        public void SetWantsSystemKeyboard(IExternalKeyboard context)
        {
            _SystemKeyboardKeypressContext = context;
        }

        protected override bool GetWantsSystemKeyboardInternal()
        {
            return _SystemKeyboardKeypressContext != null;
        }

        public override bool TryHideSystemKeyboard()
        {
            _SystemKeyboardKeypressContext = null;
            return base.TryHideSystemKeyboard();
        }

        /// <summary>
        /// The cursor becomes a child once the state has an editing descendant. The sticky flag
        /// keeps returning it afterwards even when editing ends, so the cursor does not drop out of
        /// the child list.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            if (HaveEverReturnedCursorChild || ExpressionUIState.HasEditingDescendant())
            {
                if (Cursor != null)
                {
                    HaveEverReturnedCursorChild = true;
                    yield return Cursor;
                }
            }
        }

        /// <summary>
        /// When arranged, a cursor without a native element is laid out and attached as a native
        /// child after its state is reset. When not arranged, only the cursor state is reset.
        /// </summary>
        protected void UpdateCursor(IExpressionUIState state, InvalidationTime invalidate)
        {
            var hasEditingDescendants = state.HasEditingDescendant();
            var cursor = Cursor;
            if (HasArrange)
            {
                if (CommonDebug.ReturningNullCheck(cursor))
                {
                    cursor.State = CursorStates.InitialState(hasEditingDescendants);
                    if (cursor.GetNativeElement() == null)
                    {
                        LayoutCursor(true);
                        this.AddNativeChild(cursor);
                    }
                }
                else if (invalidate.ShouldPrepareForInvalidation)
                {
                    LayoutCursor();
                }
            }
            else
            {
                if (AnyType.ReturningNullCheck(cursor))
                {
                    cursor.State = CursorStates.InitialState(hasEditingDescendants);
                }
            }
        }

        /// <summary>
        /// Attaches the cursor natively only when this element has a native element, the cursor has
        /// none yet, and the current state has an editing descendant; it then starts blinking.
        /// </summary>
        public void AddNativeCursorIfNeeded()
        {
            var cursor = Cursor;
            if (cursor != null)
            {
                if (cursor.GetNativeElement() == null && GetNativeElement() != null)
                {
                    if (GetExpressionUIState().HasEditingDescendant())
                    {
                        cursor.State = CursorState.BlinkingOnLong;
                        this.AddNativeChild(cursor);
                    }
                }
            }
        }

        /// <summary>
        /// The cursor layout is always cleared, but it is arranged again only when this element has
        /// a layout, so before the first layout the cursor stays unarranged.
        /// </summary>
        public void LayoutCursor(bool adjustForPadding)
        {
            CursorElement cursor = Cursor;
            if (cursor != null)
            {
                cursor.ClearLayout();
                if (HasLayout)
                {
                    RectangleF cursorFrame = GetCursorFrame(adjustForPadding);
                    cursor.Arrange(cursorFrame);
                }
            }
        }

        public void LayoutCursor()
        {
            LayoutCursor(adjustForPadding: true);
        }

        private IGestureRecognizer _CopyPasteRecognizer;

        /// <summary>
        /// Created on first access once editing is possible and TouchHandling.CopyPaste is set.
        /// Until then it stays null and the conditions are checked again on each access; once
        /// created it is kept.
        /// </summary>
        public IGestureRecognizer CopyPasteRecognizer
        {
            get
            {
                if (_CopyPasteRecognizer == null && this.CanPerformAnyEditAction() && TouchHandling.CopyPaste)
                {
                    _CopyPasteRecognizer = GestureRecognizers.CopyPaste(this);
                }
                return _CopyPasteRecognizer;
            }
        }

        /// <summary>
        /// Copy depends on the expression state and paste on the context, so a null context
        /// disables paste. Every other action reports false.
        /// </summary>
        public override bool CanPerform(EditAction action)
        {
            bool rtn = false;
            switch (action)
            {
                case EditAction.Copy:
                    rtn = ExpressionUIState.CanCopy();
                    break;
                case EditAction.Paste:
                    var context = _Context;
                    if (context != null)
                    {
                        rtn = context.CanPerform(EditAction.Paste);
                    }
                    break;
                default:
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// The paste is fired on the context as an action; with no context it is dropped.
        /// </summary>
        public override void PasteTo(PasteAction pasteMe)
        {
            var context = _Context;
            if (context != null)
            {
                context.FireAction(pasteMe);
            }
        }

        /// <summary>
        /// A menu is built only when paste is possible, with paste first and copy added after it.
        /// When only copy is possible, null is returned.
        /// </summary>
        public override ICommonMenu GetLocalRightClickMenu()
        {
            CommonMenu rtn = null;
            if (this.CanPerform(EditAction.Paste))
            {
                var paste = SpecificCommonMenuItems.PasteTo(this);
                var items = new List<CommonMenuItem>() { paste };
                if (this.CanPerform(EditAction.Copy))
                {
                    var copy = SpecificCommonMenuItems.CopyFrom(this);
                    items.Add(copy);
                }
                rtn = new CommonMenu(AttributedStrings.Empty(), items);
            }
            return rtn;
        }

        /// <summary>
        /// Invalidates only on a real change, so LocalDraw redraws or removes the copy-paste
        /// shading.
        /// </summary>
        public override void EditMenuStateChanged(bool showing)
        {
            base.EditMenuStateChanged(showing);
            if (showing != ShowingEditMenu)
            {
                ShowingEditMenu = showing;
                Invalidate();
            }
        }

        private bool _ShowingEditMenu;

        /// <summary>
        /// Setting this does not invalidate; EditMenuStateChanged invalidates when it changes the
        /// value.
        /// </summary>
        public bool ShowingEditMenu
        {
            get
            {
                return _ShowingEditMenu;
            }

            set
            {
                if (_ShowingEditMenu != value)
                {
                    _ShowingEditMenu = value;
                }
            }
        }

        /// <summary>
        /// Shows the copy-paste menu at CopyPasteBounds and marks the menu as showing. The
        /// recognizer is then reset so the same gesture can fire again.
        /// </summary>
        public void CopyPasteRecognizerChangedState(GestureRecognizer recognizer)
        {
            if (this.CanPerformAnyEditAction())
            {
                var copyPasteRecognizer = CopyPasteRecognizer;
                if (recognizer == copyPasteRecognizer)
                {
                    var rect = CopyPasteBounds();
                    this.ShowCopyPasteMenu(rect);
                    ShowingEditMenu = true;
                    recognizer.Reset();
                }
            }
        }

        /// <summary>
        /// Forwarded only when the context also implements IMagnifyingGlassContext.
        /// </summary>
        public virtual void LongPressGestureRecognizerChangedState(GestureRecognizer recognizer)
        {
            var magnifyer = GetMagnifyingGlassContext();
            magnifyer?.HandleLongTouchEvent(this, recognizer);
        }

        /// <summary>
        /// Recognizers are matched by identity; reading the properties can create them lazily.
        /// </summary>
        public void GestureRecognizerChangedState(GestureRecognizer recognizer)
        {
            if (recognizer == CopyPasteRecognizer)
            {
                CopyPasteRecognizerChangedState(recognizer);
            }
            else if (recognizer == LongPressRecognizer)
            {
                LongPressGestureRecognizerChangedState(recognizer);
            }
        }

        /// <summary>
        /// Yields the extra handlers first, then the copy-paste recognizer, then the long-press
        /// recognizer, skipping either one while it is null.
        /// </summary>
        public override IEnumerable<ITouchHandler> GetTouchHandlers()
        {
            foreach (var toYield in AdditionalTouchHandlers)
            {
                yield return toYield;
            }
            var recognizer = (ITouchHandler)CopyPasteRecognizer;
            var longPress = (ITouchHandler)LongPressRecognizer;
            if (recognizer != null)
            {
                yield return recognizer;
            }
            if (longPress != null)
            {
                yield return longPress;
            }
        }

        LongPressGestureRecognizer _LongPressRecognizer;

        /// <summary>
        /// Created lazily, and only when TouchHandling.Magnifier is set.
        /// </summary>
        LongPressGestureRecognizer LongPressRecognizer
        {
            get
            {
                if (_LongPressRecognizer == null && TouchHandling.Magnifier)
                {
                    _LongPressRecognizer = new LongPressGestureRecognizer(this);
                }
                return _LongPressRecognizer;
            }
        }

        /// <summary>
        /// Returns true only when the magnifier flag is set and the context can take
        /// magnifying-glass moves; the moves are then forwarded to it.
        /// </summary>
        public bool HandleMagnifyingGlassTouches(List<PointF> locationsOfSortedTouches)
        {
            bool rtn = false;
            if (TouchHandling.Magnifier)
            {
                var context = GetMagnifyingGlassContext();
                if (context != null)
                {
                    context.HandleTouchesMovedInMagnifyingGlassOwner(locationsOfSortedTouches);
                    rtn = true;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Null when the context is null or does not implement the magnifying-glass interface.
        /// </summary>
        IMagnifyingGlassContext GetMagnifyingGlassContext()
        {
            return _Context as IMagnifyingGlassContext;
        }
    }
}
