using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Editable text with a cursor position. A cursor index of -1 means the cursor is off to the
	/// right, and the text counts as not being edited.
	/// </summary>
	public class TextWithCursor : IClear
	{
		public TextWithCursor (string text,int cursorIndex)
		{
			_Text = text;
			CursorIndex = cursorIndex;
		}

		/// <summary>
		/// Starts empty with the cursor at -1, so a new instance is not editing.
		/// </summary>
		public TextWithCursor():this(string.Empty,-1)
		{
		}

		private string _Text { get; set; }

		public void SetText(string text)
		{
			_Text = text;
		}

		public string GetText()
		{
			string copyText = _Text;
			return copyText;
		}


		public int CursorIndex 
		{ 
			get; 
			set; 
		}

		#region IClear
		/// <summary>
		/// Clear this instance. Puts the equation editor back in its default state.
		/// </summary>
		public void Clear()
		{
			SetText(string.Empty);
			// Clear sets the cursor to 0, not -1, so a cleared instance counts as being edited.
			CursorIndex = 0;
		}
		#endregion

		/// <summary>
		/// Acts like backspace, removing the character before the cursor. Returns false and changes
		/// nothing when the cursor is at 0 or -1.
		/// </summary>
		public bool DeleteAtCursor()
		{
			int curr = CursorIndex;
			bool retModified = false;
			if(curr > 0)
			{
				string equation = GetText();
				// With text "abc" and the cursor at 2, this keeps "a" plus "c" and moves the
				// cursor to 1.
				string end = equation.Substring(0,curr-1);
				string begin = equation.Substring(curr);
				string both = end+begin;
				SetText(both);
				CursorIndex = curr - 1;
				retModified = true;
			}
			return retModified;
		}

		/// <summary>
		/// Gets the current cursor index, but -1 is mapped to 0 so that it's always > -1.  
		/// -1 indicates that the cursor is off to the right.  But we need to insert at cursor index operations.
		/// </summary>
		/// <value>The cursor index not negative one.</value>
		public int CursorIndexNotNegativeOne
		{
			get
			{
				int currentIndex = CursorIndex;
				if(currentIndex == -1)
				{
					currentIndex = 0;
				}
				return currentIndex;
			}
		}

		public bool IsEditing()
		{
			bool fEditing = CursorIndex != -1;
			return fEditing;
		}

		/// <summary>
		/// Inserts the string at cursor position.
		/// </summary>
		/// <param name="insertMe">Insert me.</param>
		public void InsertStringAtCursorPosition(string insertMe, bool moveCursor = true)
		{
			int cursor = CursorIndex;
			// Does nothing when the cursor is -1, so inserts only happen while editing.
			if(cursor >= 0)
			{
				string copy = _Text;
				string begin = copy.Substring(0,cursor);
				string end = copy.Substring(cursor);
				string newEquation = begin+insertMe+end;
				_Text = newEquation;
				if(moveCursor)
				{
					int insertLength = insertMe.Length;
					// Inserting "12" at cursor 3 moves the cursor to 5, leaving it just after the
					// inserted text.
					CursorIndex = cursor + insertLength;
				}
			}
		}
		public bool CanInsert()
		{
			bool isEditing = IsEditing();
			bool ret = isEditing;
			return ret;
		}
	}
}
