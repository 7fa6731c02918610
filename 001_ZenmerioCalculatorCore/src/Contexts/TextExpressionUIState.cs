/*
 * Holds the display state of a plain-text expression: its text, cursor position, editing flag, and
 * optional ghosted placeholder text and color. Ghosted text stands in for the real text only when
 * editing is off, the text is empty and the ghost text is non-empty. Display text and color both
 * follow that one test. Attributed strings for drawing are built from Text with the chosen color
 * and the base class's font and alignment.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class TextExpressionUIState : AbstractExpressionUIState, IIsEmpty, IGetEditing
	{
		public TextExpressionUIState(string text, int cursorIndex, bool editing = true) : base()
		{
			Text = text;
			CursorIndex = cursorIndex;
			Editing = editing;
		}

		/// <summary>
		/// Text states have no nested child state being edited.
		/// </summary>
		public override AbstractExpressionUIState GetEditingChild()
		{
			return null;
		}

		public string Text { private get; set; }

		public string GhostedText { private get; set; }

		/// <summary>
		/// Only Text is checked: a state showing ghosted placeholder text still counts as empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				bool returnValue = string.IsNullOrEmpty(Text);
				return returnValue;
			}
		}

		public int CursorIndex { get; set; }

		public bool Editing { get; set; }

		public override bool GetEditing()
		{
			var returnValue = Editing;
			return returnValue;
		}

		/// <summary>
		/// One shared instance with editing off and cursor 0; its setters are public, so any change
		/// to it is seen by every holder.
		/// </summary>
		public static TextExpressionUIState NoExpressionError { get; } = new TextExpressionUIState("Old data? If a regular event, please report", 0, false);

		#region Derived Behavior

		public override bool IsText
		{
			get
			{
				bool returnValue = true;
				return returnValue;
			}
		}

		private System.Drawing.Color _GhostedTextColor;
		/// <summary>
		/// Holds default(Color) until something sets it.
		/// </summary>
		public System.Drawing.Color GhostedTextColor
		{
			private get
			{
				return _GhostedTextColor;
			}
			set
			{
				_GhostedTextColor = value;
			}
		}
		
		/// <summary>
		/// For example, Text "", GhostedText "x", Editing false gives true. Setting Editing to
		/// true, or Text to "1", gives false.
		/// </summary>
		private bool ShouldDisplayGhostedText()
		{
			bool returnValue = false;
			bool editing = Editing;
			if (!editing) {
				string text = Text;
				if (string.IsNullOrEmpty(text)) {
					string ghostedText = GhostedText;
					bool ghostedTextIsNonempty = !string.IsNullOrEmpty(ghostedText);
					if (ghostedTextIsNonempty) {
						returnValue = true;
					}
				}
			}
			return returnValue;
		}
		
		public string GetDisplayText()
		{
			bool shouldDisplayGhostedText = ShouldDisplayGhostedText();
			string text = shouldDisplayGhostedText ? GhostedText : Text;
			return text;
		}

		/// <summary>
		/// The ghosted flag picks between GhostedTextColor and the base TextColor. The result then
		/// passes through SafeColorWithCheck.
		/// </summary>
		public System.Drawing.Color GetDisplayTextColor()
		{
			bool shouldDisplayGhostedText = ShouldDisplayGhostedText();
			var colorNullable = shouldDisplayGhostedText ? GhostedTextColor : this.TextColor;
			var color = colorNullable.SafeColorWithCheck();
			return color;
		}

		private AttributedString AttributedText
		{
			get
			{
				string text = Text;
				System.Drawing.Color color = GetDisplayTextColor();
				PCLFont font = this.Font;
				var returnValue = new AttributedString(text, font, color, null)
				{
					HorizontalAlignmentQ = HorizontalAlignment,
					VerticalAlignmentQ = (VerticalAlignmentEnum?)VerticalAlignment,
				};
				return returnValue;
			}
		}

		public override ExpressionUIStateType StateType {
			get {
				var returnValue = ExpressionUIStateType.Text;
				return returnValue;
			}
		}
		
		public override string ToDebugString()
		{
			string returnValue = GetDisplayText();
			return returnValue;
		}

		/// <summary>
		/// The base class applies the ghost text first, and then this leaf also stores it for its
		/// own display.
		/// </summary>
		public override void SetAllGhostedText(string text)
		{
			base.SetAllGhostedText(text);
			GhostedText = text;
		}

		/// <summary>
		/// The string uses Text, with the color from GetDisplayTextColor, which can be the ghosted
		/// color when the ghost test passes.
		/// </summary>
		public AttributedString GetAttributedText()
		{
			string text = Text;
			System.Drawing.Color color = GetDisplayTextColor();
			Common.PCLFont font = this.Font;
			var returnValue = new AttributedString(text, font, color, null)
			{
				HorizontalAlignmentQ = HorizontalAlignment,
				VerticalAlignmentQ = (VerticalAlignmentEnum?)VerticalAlignment,
			};
			return returnValue;
		}

		public override string GetLocalBriefDescriptor()
		{
			return "T";
		}
		
		#endregion Derived Behavior
	}
}
