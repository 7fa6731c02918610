/*
 * Maps each delete/recover state to a button caption: None gives null, meaning no title, and
 * unlisted values give a fallback text.
 */
namespace Zenmerio.Calculator.Core
{
	public static class DeleteRecoverStateAdditions
	{
		public static string SuggestedButtonTitle(
			this DeleteRecoverState state)
		{
			switch(state)
			{
			case DeleteRecoverState.None:
				return null;
			case DeleteRecoverState.Delete:
				return "Clear All";
			case DeleteRecoverState.Recover:
				return "Recover";
			default:
				return "Unknown State";
			}
		}
	}
}
