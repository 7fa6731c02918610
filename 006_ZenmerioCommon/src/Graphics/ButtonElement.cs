/*
 * A tappable button element that keeps nearly all of its state in a ButtonModel. Its text, image
 * paths, press actions and error-finder getter are read and written straight through to Model.
 * Measuring goes to a ButtonMeasureStrategy, and arranging goes to a child rect strategy that
 * defaults to the parent rect. Touch events are forwarded to ButtonTouches* routines, and the
 * CallBase* methods give those routines a way back to the inherited handling. StartInterruptTimer
 * arms a 1.2 second timer. If touches are still in progress when it fires, the touch sequence is
 * marked as an interrupt, and that blocks the normal press in WasPressed. Drawing paints the
 * nine-patch background, then the foreground bitmap, then the text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using System.Drawing;
using MathNet.Numerics.Statistics;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.SystemKeyboard;
using System.Collections;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Timers;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Graphics.Nailing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;


namespace Zenmerio.Common.Graphics
{
	public class ButtonElement : BorderedElement, IButtonElement, IPressableElement, IRectStrategyElement
	{
        #region padding
        
        /// <summary>
        /// Padding applied inside ContentBounds before DrawText lays out text, and added to the
        /// text size by the ButtonElementAdditions helpers.
        /// </summary>
        protected virtual ThicknessF _TextPadding {get;set;}
		public virtual ThicknessF GetTextPadding()
		{
			return _TextPadding;
		}
		
		public virtual void SetTextPadding(ThicknessF value)
		{
			_TextPadding = value;
		}
		#endregion		
		
		/// <summary>
		/// Backing store for nearly every property below. The pass-through properties dereference
		/// it directly, so it has to be assigned, as the constructor does, before any of them is
		/// used.
		/// </summary>
		public ButtonModel Model {get;set;}
        public string ButtonName {get;set;}
        

		/// <summary>
		/// Sealed and empty, so buttons have no default children; their text and images are painted
		/// by LocalDraw instead.
		/// </summary>
		protected sealed override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield break;
		}
		
		/// <summary>
		/// Lets outside code reach the inherited measurement, which the override below hides by
		/// routing every call to ButtonMeasureStrategy.
		/// </summary>
		public SizeF CallBaseDoUnadjustedMeasure(SizeF internalAvailable)
		{
			return base.DoUnadjustedMeasure(internalAvailable);
		}
		
		/// <summary>
		/// Sizing depends entirely on the strategy given to the constructor; replacing
		/// ButtonMeasureStrategy changes how the button measures itself.
		/// </summary>
		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
		{
			return ButtonMeasureStrategy.DoUnadjustedMeasure(this,internalAvailable);
		}

		
		

		#region need conversion 

		/// <summary>
		/// The setter is protected, but Text and SetText can still change the wording by writing
		/// into the existing attributed string.
		/// </summary>
		public IAttributedString AttributedText
		{
			get {return Model.AttributedText;}
			protected set
			{
				Model.AttributedText = value;
			}
		}
		
		#region pictures
		
		public float ForegroundSizeProportion
		{
			get {return Model.ForegroundSizeProportion;}
			set {	Model.ForegroundSizeProportion = value;}
		}
		
		public string ForegroundImagePath
		{
			get {return Model.ForegroundImagePath;}
			set {	Model.ForegroundImagePath = value;}
		}
		
		/// <summary>
		/// Normal background image; GetCurrentBackgroundImagePath chooses between this and
		/// GetPressedBitmapPath.
		/// </summary>
		public string BitmapPath
		{
			get {return Model.GetBitmapPath();}
			set {	Model.SetBitmapPath(value);}
		}

		
		public string GetPressedBitmapPath()
		{
			return Model.GetPressedBitmapPath();
		}
		
		#endregion		
		
		public override AccessibilityInfo GetAccessibilityInfo(bool tryHard=false)
		{
			return Model.GetAccessibilityInfo(tryHard);
		}
		
		#region actions
		public Action PressAction
		{
			get {return Model.PressAction;}
			set {Model.PressAction = value;}
		}
		
		/// <summary>
		/// This is the action WasPressed calls, and it receives the button itself.
		/// </summary>
		public Action<ButtonElement> RichPressAction
		{
			get {return Model.RichPressAction;}
			set {	Model.RichPressAction = value;}
		}
		
		public Action<IButtonElement> DepressAction
		{
			get {return Model.DepressAction;}
			set {	Model.DepressAction = value;}
		}

		
		public Action LongPressAction
		{
			get {return Model.LongPressAction;}
			set {Model.LongPressAction = value;}
		}



		/// <summary>
		/// Invoked on the main thread by InterruptTimerFired when the timer expires while touches
		/// are still in progress.
		/// </summary>
		public Action<ButtonElement> LongPressInterruptAction
		{
			get {return Model.LongPressInterruptAction;}
			set {	Model.LongPressInterruptAction = value;}
		}
		#endregion
		#endregion
		
		
		public IImageVersionElementErrorFinder GetForegroundErrorFinder(float requestedForegroundImageWidth)
		{
			var ret = Model.GetErrorFinder(requestedForegroundImageWidth);
			return ret;
		}

		/// <summary>
		/// Declared with new, so this hides the inherited member; code that reads it through a
		/// base-typed reference gets the base member, not the model's getter.
		/// </summary>
		public new Func<float,IImageVersionElementErrorFinder> ImageVersionErrorFinderGetter
		{
			get {return Model.ImageVersionErrorFinderGetter;}
			set { Model.ImageVersionErrorFinderGetter = value;}
		}
		
		/// <summary>
		/// Reads null when there is no attributed string. The setter mutates the existing
		/// attributed string rather than replacing it.
		/// </summary>
		public string Text
		{
			get {return AttributedText?.Text;}
			set {AttributedText.Text = value;}
		}
	

		/// <summary>
		/// Yields every path in turn, including null ones, in the order foreground, normal
		/// background, pressed background.
		/// </summary>
		protected override IEnumerable<string> DoGetBitmapPaths()
		{
			yield return ForegroundImagePath;
			yield return BitmapPath;
			yield return GetPressedBitmapPath();
		}
		
		
		/// <summary>
		/// The change test runs before Text is assigned, because afterwards the two values would
		/// always match. That result is combined through FirstKnown with the caller's invalidate
		/// flag.
		/// </summary>
		public void SetText(string text,FuzzyBool invalidate)
		{
			
			bool invalidateMe = (invalidate).FirstKnown(text != Text);
			
			if (text != Text)
			{
				Text = text;
			}
			
			
			this.InvalidateIf (invalidateMe);
		}
		
		
		#region measurement
		
		public virtual bool MeasuresSelf()
		{
			return ButtonMeasureStrategy.MeasuresSelf();
		}
		#endregion
		
		
		/// <summary>
		/// A new invisible button, with no parent yet, on every read; each tap zone owns its own.
		/// </summary>
		public static ButtonElement InvisibleButtonElement => ButtonElements.Invisible(null);

		/// <summary>
		/// Model is assigned before LoadBitmaps because every bitmap path property reads through
		/// it. The measure strategy is only set after LoadBitmaps has run.
		/// </summary>
		public ButtonElement(IElement parent,ButtonModel model,ButtonMeasureStrategy measureStrat) : base (parent)
		{
			this.Model = model;
			LoadBitmaps();
			this.ButtonMeasureStrategy = measureStrat;
		}
		
		/// <summary>
		/// Builds the menu on demand from the model's getter and hands it the action context found
		/// by walking up the ancestors. It returns null when the model or its getter is absent.
		/// </summary>
		public override ICommonMenu GetLocalRightClickMenu()
		{
			var getter = Model?.RightClickMenuGetter;
			ICommonMenu ret = null;
			if (getter != null)
			{
				var context = this.FindActionContextViaAncestors();
				ret = getter.Invoke(context);
			}
			return ret;
		}

		
		/// <summary>
		/// tryAncestors is ignored; a button only offers its own local menu.
		/// </summary>
		public override ICommonMenu GetRightClickMenu(bool tryAncestors)
		{
			return GetLocalRightClickMenu();
		}


		public ButtonMeasureStrategy ButtonMeasureStrategy {get;set;}
		
		/// <summary>
		/// Once InterruptTimerFired has set the interrupt flag for this touch sequence, the normal
		/// press is skipped. With no RichPressAction, the press is only logged.
		/// </summary>
		public void WasPressed()
		{
			if (!CurrentTouchSequenceHandledAsInterrupt)
			{
				var rich = RichPressAction;
				
				if (rich != null)
				{
					rich(this);
				}
				else
				{
					CommonDebug.WriteLine("Button pressed with no action!");
				}
			}
		}
		
		public void WasLongPressed()
		{
			var action = LongPressAction;
			if (action != null)
			{
				action();
			}
		}


		/// <summary>
		/// These four expose the inherited touch handling, which the overrides below replace, so
		/// the ButtonTouches* routines can still call it.
		/// </summary>
		public bool CallBaseTouchesBegan(List<PointF> locationsOfSortedTouches)
		{
			return base.TouchesBegan(locationsOfSortedTouches);
		}
		public bool CallBaseTouchesMoved(List<PointF> locationsOfSortedTouches)
		{
			return base.TouchesMoved(locationsOfSortedTouches);
		}
		public bool CallBaseTouchesEnded(List<PointF> locationsOfSortedTouches)
		{
			return base.TouchesEnded(locationsOfSortedTouches);
		}
		public void CallBaseTouchesCancelled(List<PointF> locationsOfSortedTouches)
		{
			base.TouchesCancelled(locationsOfSortedTouches);
		}

		
		/// <summary>
		/// Each touch override forwards to the matching ButtonTouches* routine on this button.
		/// </summary>
		public override bool TouchesBegan(System.Collections.Generic.List<System.Drawing.PointF> locationsOfSortedTouches)
		{
			return this.ButtonTouchesBegan(locationsOfSortedTouches);
		}
		
		public override bool TouchesMoved(System.Collections.Generic.List<System.Drawing.PointF> locationsOfSortedTouches)
		{
			return this.ButtonTouchesMoved(locationsOfSortedTouches);
		}
		
		public override bool TouchesEnded(System.Collections.Generic.List<System.Drawing.PointF> locationsOfSortedTouches)
		{
			return this.ButtonTouchesEnded(locationsOfSortedTouches);
		}
		
		
		public override void TouchesCancelled(System.Collections.Generic.List<System.Drawing.PointF> locationsOfSortedTouches)
		{
			this.ButtonTouchesCancelled(locationsOfSortedTouches);
		}
		
	
		
		/// <summary>
		/// Read by InterruptTimerFired and GetCurrentBackgroundImagePath; while it is true, the
		/// pressed bitmap is drawn on platforms that animate buttons.
		/// </summary>
		public bool TouchesInProgress {get;set;}
		
		private bool CurrentTouchSequenceHandledAsInterrupt {get;set;}
		
		// if its true, then you should immediately cancel its other actions.
		public bool GetCurrentTouchSequenceHandledAsInterrupt()
		{
			return CurrentTouchSequenceHandledAsInterrupt;    
		}

		
		/// <summary>
		/// Cancels any pending timer first so at most one is held, and clears the interrupt flag so
		/// each new sequence starts un-interrupted. The delay is 500 + 700 = 1200 ms.
		/// </summary>
		public void StartInterruptTimer()
		{
			this.StopInterruptTimer();
			CurrentTouchSequenceHandledAsInterrupt = false;
			const int millis = 500+700;
			var timer = new Timer(InterruptTimerFired,millis,int.MaxValue,false);
			this.InterruptTimer = timer;
		}
		
		/// <summary>
		/// Does nothing once the touch has ended. Otherwise it sets the flag before scheduling the
		/// action, so a later WasPressed skips the normal press.
		/// </summary>
		public void InterruptTimerFired()
		{
			if (TouchesInProgress)
			{
				this.CurrentTouchSequenceHandledAsInterrupt = true;
				this.PerformOnMainThread(()=>this.LongPressInterruptAction(this),true);
			}
		}
		
		private Timer InterruptTimer {get;set;}
		
		/// <summary>
		/// Does nothing when no timer is pending, and clears the reference so a repeated call does
		/// not cancel the same timer twice.
		/// </summary>
		public void StopInterruptTimer()
		{
			var t = InterruptTimer;	
			if (t != null)
			{
				t.Cancel();
				InterruptTimer = null;
			}
		}
		
		public override ElementType GetElementType()
		{
			return ElementType.Button;
		}
		
		/// <summary>
		/// Overridden with an empty body, so whatever the base version clears is left untouched for
		/// buttons.
		/// </summary>
		protected override void ClearWidthsAndHeights()
		{
		}
		

		/// <summary>
		/// When the strategy forbids multiline text, a single-line font size is computed for the
		/// available size. That size is capped at the expand-to size found on ancestors. Otherwise
		/// the attributed string is returned unchanged.
		/// </summary>
		public IAttributedString AttributedTextForDrawing(SizeF availableSizeForDrawing)
		{

			var atts = AttributedText;	// a bit of a kluge here. Gotta make sure I really am fitting the text nice.
			var maxFontSize = this.GetExpandToFontSizeFromAncestors();

			
			if (!this.ButtonMeasureStrategy.MultilineTextAllowed())
			{
				atts.ComputeSingleLineDrawingFontSize(availableSizeForDrawing,null,maxFontSize);
			}
			
			return atts;
			
		}

		
	   /// <summary>
	   /// Shifts the rect vertically by a per-platform offset; for example, an offset of 2 moves a
	   /// rect at Y=10 to Y=12.
	   /// </summary>
	   public virtual RectangleF AdjustRectByFudgeFactor( RectangleF rect	)
		{
			var num = WJOperatingSystem.Current.ButtonTextYFudgeFactor();
			
			rect.Y+= num;
			return rect;
		}
		
		
		
		
		/// <summary>
		/// Lazily falls back to ChildRectStrategies.ParentRect on read, so setting it to null
		/// restores that default.
		/// </summary>
		private IChildRectStrategy __RectStrategy {get;set;}
		private IChildRectStrategy _RectStrategy
		{
			get {	
				if (__RectStrategy == null)
				{
					__RectStrategy = ChildRectStrategies.ParentRect;
				}
				return __RectStrategy;
			}
			
			set {	
				__RectStrategy = value;
			}
		}
		
		public void SetRectStrategy(IChildRectStrategy strat)
        {
        	_RectStrategy = strat;
        }
		
		
		
		/// <summary>
		/// The strategy may return a rect other than assigned. Measured is overwritten with its
		/// size so that later layout sees the size actually used.
		/// </summary>
		public override void Arrange(RectangleF assigned)
		{
			var used = _RectStrategy.GetArrangedForChild(this,assigned);
			
			Measured = used.Size;
			Arranged = used;
		}
	
		
		
		
		
		/// <summary>
		/// The pressed art is used only while a touch is in progress and the platform says buttons
		/// should animate; in every other case the normal background path is returned.
		/// </summary>
		public string GetCurrentBackgroundImagePath()
		{
			bool b1 = TouchesInProgress;
			bool b2 = OSWidgets.Current.CoreShouldAnimateButtons();

			string bitmapPath;
			
			if (b1 && b2)
			{
				bitmapPath = GetPressedBitmapPath();
			}
			else
			{
				bitmapPath = BitmapPath;
			}		
			return bitmapPath;
		}
		
		/// <summary>
		/// One eighth of the smaller arranged side, rounded; for example, an 80×40 button gets an
		/// inset of 5.
		/// </summary>
		protected virtual float BackgroundImageInset()
		{
			return (Arranged.MinDimension() / 8).RoundToFloat ();
		}
		
	
		/// <summary>
		/// Nine-patch drawing over Bounds with the same inset on all four sides, so the corner
		/// regions keep their size while the middle stretches.
		/// </summary>
		public void DrawBackgroundImage(GraphicsContext g)
		{
			var inset = BackgroundImageInset();
			
			ThicknessF insets = new ThicknessF(inset,inset,inset,inset); 
			
			var r = this.Bounds();
			var str = GetCurrentBackgroundImagePath();
			PlatformDrawNinePatchBitmap(g,str,r,insets);
		}
		
	
		/// <summary>
		/// Uses the parent keyboard's first column width when the parent is a keyboard element that
		/// passes ReturningNullCheck. It falls back to the available width when there is no such
		/// parent or the column width is 0.
		/// </summary>
		public float GetMyWidthForForegroundSizeComputation(SizeF available)
		{
			var prnt = this.GetParent() as IKeyboardElement;
			float width =0;
			if (prnt.ReturningNullCheck())
			{
				width = prnt.GetFirstColumnWidth();
			}
			
			if (width == 0)
			{
				width = available.Width;
			}
			return width;
		}
		
		/// <summary>
		/// Width times ForegroundSizeProportion plus 0.5; for example, a width of 100 with
		/// proportion 0.6 requests 60.5.
		/// </summary>
		public virtual float RequestedForegroundBitmapWidth(SizeF available)
		{	
			var proportion = ForegroundSizeProportion;
			return (GetMyWidthForForegroundSizeComputation(available))*proportion + .5f;
		}
		
		/// <summary>
		/// Asks the resource provider for the foreground image version that suits the requested
		/// width. It returns that version's size, or an empty size when none is found.
		/// </summary>
		public SizeF ForegroundBitmapSize(SizeF available)
		{
			var width = RequestedForegroundBitmapWidth(available);

			var errorFinder = this.GetForegroundErrorFinder(width);

			var res = this.GetResourceProvider().SelectImageVersion(this.ForegroundImagePath,errorFinder,this);
			
			
			
			
			SizeF ret;
			if (res == null)
			{
				ret = default(SizeF);
			}
			else
			{
				ret = (SizeF)res.Size;
			}
			
			return ret;
		}
		
		/// <summary>
		/// Picks the version in device pixels and reports the size in points. For example, at scale
		/// 2 with 50 available the request is for 100, and a 100×60 image comes back as 50×30.
		/// </summary>
		public SizeF BackgroundBitmapSize(SizeF available)
		{

			var proportion = this.ForegroundSizeProportion;
			float scale = Screen.MainScreen.Scale;
			var size = available.Times(scale);
			var width = size.Width;

			var errorFinder = this.Model.GetErrorFinder(width);

			var res = this.GetResourceProvider().SelectImageVersion(this.BitmapPath,errorFinder,this);
			
			
			SizeF ret;
			if (res == null)
			{
				ret = default(SizeF);
			}
			else
			{
				ret = ((SizeF)res.Size).MultiplyAndRound(1/scale);
			}
			
			return ret;
		}
		
	
		/// <summary>
		/// Nothing is drawn without a foreground path or when the platform says not to draw bitmaps
		/// while drawing elements. Otherwise the bitmap is positioned at half the arranged width
		/// and height.
		/// </summary>
		public void DrawForegroundImage(GraphicsContext g)
		{
			var foreground = this.ForegroundImagePath;
	
			if (foreground != null)
			{
				var size = Arranged.Size;
				float width = Arranged.Width;
				float height = Arranged.Height;
				

				var requestedWidth = RequestedForegroundBitmapWidth(size);
				var errorFinder = GetForegroundErrorFinder(requestedWidth);
				
				if (WJOperatingSystem.Current.ShouldDrawBitmapsWhenDrawingElements())
				{
					PlatformDrawBitmap(g, foreground, width/2,height/2, .5f, .5f,errorFinder,true);
				}
			}
		}
		
		
		public static bool First = true;
		
		/// <summary>
		/// Text goes into ContentBounds shrunk by the text padding and then shifted by the platform
		/// fudge factor. The single-line font fit is computed for that final region, so all three
		/// steps must stay in this order.
		/// </summary>
		public virtual void DrawText(GraphicsContext g)
		{
			var att = AttributedText;
			if (att.HasDrawableText())
			{
				var rect = this.ContentBounds();
				ThicknessF padding = GetTextPadding();
				var rect2 = rect.Inset(padding);
				
				var inset_padded_region = AdjustRectByFudgeFactor(rect2);
				
				var size = inset_padded_region.Size;
				
				IAttributedString atts = AttributedTextForDrawing(size);
				
				if (atts != null)
				{
					var txt = atts.Text;
					
				}
				
				g.DrawTextFoo(atts,inset_padded_region,float.NaN);
				
	
			}
		}
		
		/// <summary>
		/// Later draws paint over earlier ones, so the text ends up above the foreground image,
		/// which ends up above the background.
		/// </summary>
		public override void LocalDraw(GraphicsContext g)
		{
			DrawBackgroundImage(g);
			DrawForegroundImage(g);
			DrawText(g);
		}
	}
	
}
