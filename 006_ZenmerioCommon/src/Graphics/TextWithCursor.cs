using System;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// Text with a cursor position, where you can insert and delete at the place the cursor is pointing.
    /// </summary>
    public class TextWithCursor : IClear
    {
        /// <summary>
        /// The text - do not access outside the class.
        /// </summary>
        private string _Text { get; set; }

        /// <summary>
        /// If there is NO text, this gets something to use instead.
        /// </summary>
        public Func<string> GetPlaceholder { get; set; }

        /// <summary>
        /// A convenience - gets the placeholder, or sets a constant for it.
        /// </summary>
        public string Placeholder { get => GetPlaceholder(); set => GetPlaceholder = () => value; }

        public void SetText(string text)
        {
            _Text = text;
        }

        public string GetText() => _Text;

        /// <summary>
        /// A cursor index of -1 means the text is not being edited.
        /// </summary>
        public int CursorIndex { get; set; }

        /// <summary>
        /// Create with text, cursor position, and placeholder getter.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="cursorIndex"></param>
        /// <param name="getPlaceholder"></param>
        public TextWithCursor(string text, int cursorIndex, Func<string> getPlaceholder = null)
        {
            _Text = text;
            CursorIndex = cursorIndex;
            // A null getter is swapped for one that returns empty, so Placeholder can always be
            // read safely.
            if (getPlaceholder == null) getPlaceholder = () => "";
            GetPlaceholder = getPlaceholder;
        }

        /// <summary>
        /// Clear the text out and put the cursor at the start.
        /// </summary>
        public void Clear()
        {
            // The cursor goes to 0 rather than -1, so after a clear the text can still be edited.
            SetText("");
            CursorIndex = 0;
        }

        /// <summary>
        /// Not a GetText or SetText, because this is occasionally meaningful.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows "null" instead of throwing when the text was set to null.
            return _Text ?? "null";
        }

        /// <summary>
        /// Deletes the character before the cursor.
        /// Return if it was possible.
        /// </summary>
        /// <returns></returns>
        public bool DeleteAtCursor()
        {
            int cursor = CursorIndex;
            bool possible = false;
            // A cursor of 0 or -1 has nothing before it, so this returns false and leaves the text
            // alone.
            if (cursor > 0)
            {
                string s = GetText();
                // With the cursor at 3 in "abcd", left is "ab" and right is "d", so the result is
                // "abd" and the cursor moves back to 2.
                string left = s.Substring(0, cursor - 1);
                string right = s.Substring(cursor);
                string both = left + right;
                SetText(both);

                CursorIndex = cursor - 1;
                possible = true;
            }

            return possible;
        }

        /// <summary>
        /// Starts with empty text and no cursor, so the text cannot be edited until CursorIndex is
        /// set.
        /// </summary>
        public TextWithCursor() : this(string.Empty, -1) { }

        /// <summary>
        /// When there is no cursor, this returns 0 instead of -1.
        /// Useful to make a function for a blinking cursor!
        /// </summary>
        public int CursorIndexNotNegativeOne => CursorIndex == -1 ? 0 : CursorIndex;

        /// <summary>
        /// True when there is a cursor.
        /// </summary>
        /// <returns></returns>
        public bool IsEditing() => CursorIndex != -1;

        /// <summary>
        /// Inserts the string at the cursor.
        /// Note it behaves differently depending on the params!
        /// </summary>
        /// <param name="insertMe"></param>
        /// <param name="moveCursor"></param>
        public void InsertStringAtCursorPosition(string insertMe, bool moveCursor = true)
        {
            int cursor = CursorIndex;
            // A cursor of -1 means not editing, so nothing is inserted and the text stays
            // unchanged.
            if (cursor >= 0) //only insert if there is a cursor - recall a SET cursor at 0 is the first character
            {
                string text = _Text;
                // Inserting "xy" at cursor 1 in "ab" gives "axyb", and with moveCursor the cursor
                // goes to 3, just after the inserted part.
                string left = text.Substring(0, cursor); //0 -> zero characters -> empty string
                string right = text.Substring(cursor);
                string both = left + insertMe + right;
                _Text = both;

                // When moveCursor is false the cursor stays in front of the inserted string.
                if (moveCursor)
                {
                    int length = insertMe.Length;
                    CursorIndex = cursor + length;
                }
            }
        }

        /// <summary>
        /// Insertion is possible while editing.
        /// </summary>
        /// <returns></returns>
        public bool CanInsert() => IsEditing();
    }
}
