/*
 * A leaf expression state that holds one run of text. The cursor position is read through a
 * function, and flags mark the text as editing, copyable or constant. The text shown is the raw
 * text, or a ghosted placeholder from the style sheet when the text is empty and not being edited.
 * An attributed string is rebuilt from the displayed text and color on each read and cached for
 * reuse. GetDrawingSizedAttributedText sizes it to the available space, optionally leaving room
 * for a cursor.
 */
using Zenmerio.Common.Debugging;
using System;
using Drawing = System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics.Expressions
{
	public class TextExpressionUIState 
		: AbstractExpressionUIState, IIsEmpty, IGetEditing, IGetText
		, IGetMinAscentDescent
	{



		/// <summary>
		/// The getter is private, so outside code reads the text through GetPrivateText, GetText or
		/// the display methods.
		/// </summary>
		public string Text { private get; set; }

		public string GetPrivateText()
		{
			return this.Text;
		}

		/// <summary>
		/// Empty text gives 0 descent, a missing style-sheet font gives NaN, and otherwise the
		/// value is the font's descent. The font is looked up before the text is checked.
		/// </summary>
		public float GetMinDescent()
		{
			CommonFont font = this.GetFontViaSS();
			float rv;
			if (Text.IsNullOrEmpty())
			{
				rv = 0;
			}
			else if (font == null)
			{
				rv = Single.NaN;
			}
			else
			{
				rv = TextSizing.Current.Descent(font);
			}
			return rv;
		}

		/// <summary>
		/// Uses the same rules as GetMinDescent, applied to ascent.
		/// </summary>
		public float GetMinAscent()
		{
			CommonFont font = this.GetFontViaSS();
			float rv;
			if (Text.IsNullOrEmpty())
			{
				rv = 0;
			}
			else if (font == null)
			{
				rv = Single.NaN;
			}
			else
			{
				rv = TextSizing.Current.Ascent(font);
			}
			return rv;
		}

		public bool Copyable { get; set; }

		/// <summary>
		/// Reads the attributed text, which holds the displayed text, so a non-editing empty state
		/// copies its ghosted placeholder. A state that is not copyable copies an empty string.
		/// </summary>
		public override string CopyText()
		{
			bool isCopyable = this.Copyable;
			string rv = "";
			if (isCopyable)
			{
				rv = this.AttributedText?.Text ?? "";
			}
			return rv;
		}



		/// <summary>
		/// Overwrites all five settings at once. Both the main constructor and the recycling
		/// factories use it.
		/// </summary>
		public void Setup(string text, Func<int> cursorIndexGetter, bool editing = true, bool copyable = true, bool constant = false)
		{
			this.Text = text;
			this.CursorIndexGetter = cursorIndexGetter;
			this.Editing = editing;
			this.Copyable = copyable;
			this.IsConstant = constant;
		}

		public bool IsConstant { get; set; }

		/// <summary>
		/// Constant text is not editable.
		/// </summary>
		public override bool CanEditLocal()
		{
			return !IsConstant;
		}

		public TextExpressionUIState(string text, Func<int> cursorIndexGetter, bool editing = true, bool copyable = true, bool constant = false)
		{
			this.Setup(text, cursorIndexGetter, editing, copyable, constant);
		}

		/// <summary>
		/// The copy's cursor follows the source through a live lookup rather than a snapshot.
		/// IsConstant is copied.
		/// </summary>
		public TextExpressionUIState(TextExpressionUIState otherState)
			: base(otherState)
		{
			this.Text = otherState.Text;
			this.CursorIndexGetter = () => otherState.CursorIndex;
			this.Editing = otherState.Editing;
			this.Copyable = otherState.Copyable;
			this.IsConstant = otherState.IsConstant;
		}


		/// <summary>
		/// Copies the source, then applies a style sheet magnified by scale from the source's own
		/// style sheet.
		/// </summary>
		public TextExpressionUIState(TextExpressionUIState otherState, float scale)
			:this(otherState)
		{
			var otherSs = otherState.GetStyleSheet();
			var mySs = StyleSheets.Magnifying(scale, otherSs);
			this.SetStyleSheet(mySs);
		}

		public override IDrawerModel GetScaledDrawerModel(float scale)
		{
			return new TextExpressionUIState(this, scale);
		}

		public override AbstractExpressionUIState CloneExpressionUIState()
		{
			return new TextExpressionUIState(this);
		}

		public override IExpressionUIState GetEditingChild()
		{
			return null;
		}

		public override string ToString()
		{
			string text = Text;
			if (text == "")
			{
				text = "[empty text]";
			}
			return "TextUI " + text;
		}

        /// <summary>
        /// Constant text never shows a placeholder.
        /// </summary>
        public string GhostedText 
        {
            get
            {
                string rv;
                if (this.IsConstant)
                {
                    rv = "";
                }
                else
                {
                    rv = this.GetGhostedTextViaSS();
                }
                return rv;
            }
        }


		public bool IsEmpty
		{
			get
			{
				return String.IsNullOrEmpty(this.Text);
			}
		}


        public Func<int> CursorIndexGetter { get; set; }
		/// <summary>
		/// Setting the index replaces the getter with a fixed value, which ends any live link to a
		/// source state made by the copy constructor.
		/// </summary>
		public int CursorIndex
		{
			get
			{
				return CursorIndexGetter.Invoke();
			}
			set
			{
				CursorIndexGetter = () => value;
			}
		}

		public bool Editing { get; set; }

		public override bool GetEditing()
		{
			return Editing;
		}

		public override bool IsText()
		{
			return true;
		}

		public override string GetText()
		{
			return this.GetRawDisplayText();
		}

		public Drawing.Color GhostedTextColor
		{
			get
			{
				return this.GetGhostedTextColorViaSS();
			}
		}

		/// <summary>
		/// All three conditions must hold: the state is not editing, the text is null or empty, and
		/// the placeholder is non-empty. Empty text while editing shows nothing.
		/// </summary>
		private bool ShouldDisplayGhostedText()
		{
			bool ret = false;
			if (!Editing)
			{
				if (String.IsNullOrEmpty(Text))
				{
					if (!String.IsNullOrEmpty(GhostedText))
					{
						ret = true;
					}
				}
			}
			return ret;
		}

		public string GetRawDisplayText()
		{
			if (ShouldDisplayGhostedText())
			{
                return GhostedText;
			}
			else
			{
				return Text;
			}
		}

		/// <summary>
		/// Picks the ghost color or the text color with the same rule that picks the text, so the
		/// two always match.
		/// </summary>
		public Drawing.Color GetDisplayTextColor()
		{
			bool shouldGhost = this.ShouldDisplayGhostedText();
			Drawing.Color? color = shouldGhost ? GhostedTextColor : TextColor;
			return color.SafeColorWithCheck();
		}

		private AttributedString _CacheAttributedText { get; set; }

		/// <summary>
		/// Each read passes the cached string to CreateOrUpdate, stores whatever comes back as the
		/// new cache, and then sets the text and style again.
		/// </summary>
		private AttributedString AttributedText
		{
			get
			{
				string text = this.GetRawDisplayText();
				Drawing.Color textColor = this.GetDisplayTextColor();
				CommonFont font = this.Font;
                AttributedString attrString = AttributedStrings.CreateOrUpdate(null, font, textColor, _CacheAttributedText);
				_CacheAttributedText = attrString;
				attrString.SetText(text);
				this.ApplyStyleToAttributedString(this, attrString, false);
				return attrString;
			}
		}

        public override ExpressionUIStateType StateType
        {
            get
            {
                return ExpressionUIStateType.Text;
            }
        }

        /// <summary>
        /// The debug break count is raised and then lowered around reading the display text.
        /// </summary>
        public override string ToDebugString()
        {
            CommonDebug.IncrementBreakCount();
            var rv = GetRawDisplayText();
            CommonDebug.DecrementBreakCount();
            return rv;
        }

        public AttributedString GetAttributedText ()
        {
            return this.AttributedText;
        }

		/// <summary>
		/// With leaveRoomForCursor, the cursor allowance starts capped at a tenth of the width,
		/// truncated: a width of 95 caps it at 9. The loop sizes the text to the width minus the
		/// allowance and measures the allowance again. It only ever raises the allowance and runs
		/// one more pass after the allowance stops growing. A failed sizing is retried once, and a
		/// second failure propagates. The final sizing uses the reduced width when room was left.
		/// </summary>
		public AttributedString GetDrawingSizedAttributedText ( Drawing.SizeF available, bool leaveRoomForCursor, bool requireSingleLine )
		{
			var mySize = this.GetAttributedText();
			if (leaveRoomForCursor)
			{
				bool done = false;
				float cursorFudge = TextExpressionDrawer.GetCursorFudge(mySize);
				float width = available.Width;
				float height = available.Height;
				if (cursorFudge > (int)(width/10))
				{
					cursorFudge = (int)(width/10);
				}
				while(true)
				{
					available = new Drawing.SizeF(width - cursorFudge, height);
                    try
                    {
                        mySize.ComputeSingleLineDrawingFontSize(available);
                    }
                    catch
                    {
                        mySize.ComputeSingleLineDrawingFontSize(available);
                    }
					if (done)
					{
						break;
					}
					var newBestFudge = TextExpressionDrawer.GetCursorFudge(mySize);
					done = newBestFudge <= cursorFudge;
					cursorFudge = Math.Max(cursorFudge, newBestFudge);
				}
			}
			if (requireSingleLine)
			{
				mySize.ComputeSingleLineDrawingFontSize(available);
			}
			else
			{
                mySize.ComputeDrawingFontSize(available);
            }
			return mySize;
		}

		public override string GetLocalBriefDescriptor()
		{
			return "T";
		}

		/// <summary>
		/// Screen readers get the displayed text, which may be the placeholder.
		/// </summary>
		public override AccessibilityInfo GetAccessibilityInfo ( bool tryHard = false )
		{
			return AccessibilityInfos.Label(this.GetRawDisplayText(), true);
		}




		public override void StopEditingLocal()
		{
			this.Editing = false;
		}

		/// <summary>
		/// Returns false and stays not editing when the text is constant.
		/// </summary>
		public override bool BeginEditingLocal()
		{
			bool rv = false;
			if (!this.IsConstant)
			{
				this.Editing = true;
				rv = true;
			}
			return rv;
		}

		public override bool ResolveDraw(GraphicsContext g, Drawing.RectangleF rect, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DrawImplementation(g, rect, this);
		}

		public override Drawing.SizeF ResolveDoUnadjustedMeasure(Drawing.SizeF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DoUnadjustedMeasureImplementation(available, this);
		}

		public override Drawing.RectangleF ResolveGetDrawingBounds(Drawing.RectangleF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).GetDrawingBoundsImplementation(available, this);
		}

		/// <summary>
		/// Returns the raw text, not the placeholder.
		/// </summary>
		public override string ToShortString()
		{
			return this.Text;
		}

		public override IEnumerable<object> GetTreeDescriptionChildren()
		{
			yield break;
		}

	}
}
