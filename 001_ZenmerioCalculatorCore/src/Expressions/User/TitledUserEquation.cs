using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions.User
{
    class TitledUserEquation : UserEquation, IEditableTitle
    {
        public TitledUserEquation() : base() { }
        public TitledUserEquation(string displayName, List<string> variableNames, EquationsTabMode mode) : base(displayName, variableNames, mode) { }

        /// <summary>
        /// Shows the user's edited title when there is one and the default name otherwise.
        /// </summary>
        public override string DisplayNameResolved => GetDisplayTitle();

        public string GetDisplayTitle()
        {
            // The primary title is the model title, which can be edited by the user.
            string result = GetModelTitle();

            // If there is no title, fall back to the default.
            if (result.IsNullOrEmpty())
                result = DefaultDisplayName;

            // Return the result.
            return result;
        }

        public void UserSetTitle(string title)
        {
            // An empty title is stored as null so the model title falls back to the default
            // display name.
            if (title == "")
                title = null;
            Expression.AttributeDisplayString = title;
        }

        public string GetModelTitle()
        {
            // A null attribute reads as empty, which GetDisplayTitle treats as "no title".
            return Expression.AttributeDisplayString ?? "";
        }

        public string GetDefaultTitle()
        {
            return DefaultDisplayName;
        }
    }
}
