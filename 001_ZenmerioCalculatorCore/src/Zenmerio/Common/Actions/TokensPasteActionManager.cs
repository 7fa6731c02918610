/*
 * Handles a paste by decoding its content as a token expression and inserting it through an
 * InsertTokenEnumerableCommand.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Commands.Calculator;

namespace Zenmerio.Common.Actions {
	public class TokensPasteActionManager : PasteActionManager {
		public TokensPasteActionManager() {
			
		}
		
		public override void Handle(PasteAction paste, IActionContext context) {
			var newToken = TokenExpression.Decode(paste.Content);
			// A null or error decode result is ignored, so unreadable paste content leaves the
			// expression unchanged.
			if (newToken!=null && !newToken.IsError()) {
				InsertTokenEnumerableCommand cmd = new InsertTokenEnumerableCommand();
				cmd.ExecuteAndUpdate(context,newToken);
			}
		}

		public override bool CanPaste() {
			return true;
		}
		
	}//end class TokensPasteActionManager
}//end namespace
