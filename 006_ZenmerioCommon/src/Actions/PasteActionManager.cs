/*
 * DontPaste ignores pasted content and reports that pasting is unavailable. PasteActionManagers
 * holds one shared instance, which NoActionManager hands out.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Actions
{
    public class DontPaste : PasteActionManager
    {
		public override void Handle(PasteAction paste, IActionContext context)
		{
		}

		public override bool CanPaste()
		{
			return false;
		}
	}
	public abstract class PasteActionManager
	{
		public abstract void Handle(PasteAction paste, IActionContext context);
		public abstract bool CanPaste();
	}

	public static class PasteActionManagers
	{
		public static PasteActionManager DontPaste { get; } = new DontPaste();
	}
}
