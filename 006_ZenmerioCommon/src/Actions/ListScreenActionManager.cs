/*
 * Adds list-screen keys on top of NoActionManager. A text key that parses to a number selects a
 * row. Up and down arrows scroll when the context can move vertically. Anything this class does
 * not handle falls through to the base exit handling. SetupHelp writes the matching key help for a
 * screen.
 */
using Zenmerio.Common.Maths;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Actions
{
    public class ListScreenActionManager : NoActionManager
    {
        public void SetupHelp(HelpHtmlManager help, IActionContext context)
        {
            help.AddIntroParagraph("For most list screens:");
            help.AddKeypressHelpLine("1", "select the first row");
            help.AddKeypressHelpLine("2", "select the second row");
            help.AddKeypressHelpLine("", ". . .");
            help.AddKeypressHelpLine("9", "select the ninth row");
            help.AddKeypressHelpLine("0", "select the tenth row");
            help.AddKeypressHelpLine("", "no keyboard shortcut beyond the tenth row");
            help.AddShiftEscapeExitLine(context);
        }


		public bool HandleListKeypress(IAction action, IActionContext context, object data)
		{
			var key = action as KeyAction;
			bool ret = false; //Did we do something with this key?
			if (key != null)
			{
				KeyType kind = key.KeyType;
				string k = key.KeyName;

				int kInt; 
				switch (kind)
				{
					case KeyType.ExternalText:
						// A name that parses to a non-negative number selects the row at that
						// number minus one; "0" becomes 10, so it gives index 9 and "3" gives
						// index 2.
						kInt = IntAdditions.TryParse(k, -1);
						if (kInt >= 0)
						{
							if (kInt == 0)
							{
								kInt = 10;
							}
							new SelectItemCommand(kInt - 1).ExecuteAndUpdate(context);
							ret = true;
						}
						break;
					case KeyType.ExternalSpecial:
						// Arrows only act on contexts that implement IMoveUpDownContext; other
						// special keys leave ret false, so the base manager can still see them.
						var moveableContext = context as IMoveUpDownContext;
						bool big = MoveCommandStatics.ShouldMoveBig(data);
						if (moveableContext != null)
						{
							switch (key.KeyName)
							{
								case "DownArrow":
									ret = moveableContext.MoveVertical(+1, big, true);
									break;
								case "UpArrow":
									ret = moveableContext.MoveVertical(-1, big, true);
									break;
								default:
									break;
							}
						}
						break;
				}
			}
			return ret;
		}

		public override void HandleAction(IAction action, IActionContext context, object data)
		{
			//Handling of Up / Down arrow Added To ListScreenActionManager for potential cross platform consistency
			if (!HandleListKeypress(action, context, data))
				base.HandleAction(action, context, data);
		}
	}
}
