/*
 * Named constructors for title bar descriptions, covering one or several candidate titles,
 * optional right and left button titles, and an editable title source.
 */
using System.Collections.Generic;


namespace Zenmerio.Common
{
    public static class TitleBarInfos
    {
        /// <summary>
        /// Returns null when tryHard is false, otherwise an info with this single title and no
        /// buttons.
        /// </summary>
        public static TitleBarInfo IfTryHard( string title, bool tryHard ) => !tryHard ? null : FromTitles( title );

        public static EditableTitleBarInfo Editable( IEditableTitle titleSource, string editButtonTitle = null,
            string leftButtonTitle = null )
            => new EditableTitleBarInfo( titleSource, editButtonTitle, leftButtonTitle );

        public static TitleBarInfo FromTitles( IEnumerable<string> titles )
            => new TitleBarInfo( titles, null, null );

        /// <summary>
        /// The cast selects the IEnumerable overload, so this forwards to it instead of calling
        /// itself.
        /// </summary>
        public static TitleBarInfo FromTitles( params string[] possibleTitles ) => FromTitles( (IEnumerable<string>)possibleTitles );

        public static TitleBarInfo WithButtons( string title, string rightButtonTitle, string leftButtonTitle = null )
            => new TitleBarInfo( title, rightButtonTitle, leftButtonTitle );

        public static TitleBarInfo WithButtons( IEnumerable<string> possibleTitles, string rightButtonTitle,
            string leftButtonTitle = null ) => new TitleBarInfo( possibleTitles, rightButtonTitle, leftButtonTitle );
    }
}
