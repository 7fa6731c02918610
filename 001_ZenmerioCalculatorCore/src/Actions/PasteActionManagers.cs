using Zenmerio.Common.Contexts;
namespace Zenmerio.Calculator.Core.Actions
{
    /// <summary>
    /// Base class for things that can manage an incoming PasteAction</summary>
    abstract public class PasteActionManager : ICanPaste
    {
        /// <summary>
        /// Handles the pasted content within the context of various classes (EditableExpressionContext).
        /// </summary>
        public abstract void Handle(Common.Actions.PasteAction paste, IActionContext context);

        /// <summary>
        /// Returns true if this manager accepts pasted content.
        /// </summary>
        public abstract bool CanPaste();
    } // End class PasteActionManager

    /// <summary>
    /// A PasteActionManager that ignores pasted content</summary>
    public class DontPaste : PasteActionManager
    {
        /// <summary>
        /// Constructor</summary>
        public DontPaste()
        {
        }

        public override void Handle(Common.Actions.PasteAction paste, IActionContext context)
        {
        }

        public override bool CanPaste()
        {
            // we don't consider it paste-able
            return false;
        }
    }

    /// <summary>
    /// Short hand do define various paste actions</summary>
    public static class PasteActionManagers
    {
        /// <summary>
        /// The shared DontPaste instance</summary>
        public static PasteActionManager DontPaste
        {
            get;
        } = new DontPaste();

        /// <summary>
        /// Short-hand name return a TokensPasteActionManager</summary>
        public static PasteActionManager Tokens
        {
            get;
        } = new TokensPasteActionManager();
    }

    /// <summary>
    /// Decodes the pasted text into tokens and inserts them</summary>
    public class TokensPasteActionManager : PasteActionManager
    {
        /// <summary>
        /// Constructor</summary>
        public TokensPasteActionManager()
        {
        }

        public override void Handle(Common.Actions.PasteAction paste, IActionContext context)
        {
            string content = paste.Content;
            // Decode can return null or an error token. In either case the paste is dropped
            // without notice.
            var tokens = Expressions.TreeTokens.TokenExpression.Decode(content);
            if (tokens != null && !tokens.IsError())
            {
                var command = new Commands.Calculator.InsertTokenEnumerableCommand();
                command.ExecuteAndUpdate(context, tokens);
            }
        }

        public override bool CanPaste()
        {
            // Always claims it can paste, even when the content turns out not to decode.
            return true;
        }
    }
}
