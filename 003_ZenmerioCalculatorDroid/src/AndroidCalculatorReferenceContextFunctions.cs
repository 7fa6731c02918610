using System.Collections.Generic;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// On Android a .mathref file arrives by email or from the web; the More Reference screen
	/// lists both ways under its import section.
	/// </summary>
	public class AndroidCalculatorReferenceContextFunctions : CalculatorReferenceContextFunctions
	{
		public override IEnumerable<IListItem> GetPlatformMoreReferenceContextListItems (GetMoreReferenceContext target)
		{
			yield return GetMoreReferenceContext.MailListItem ();
			yield return GetMoreReferenceContext.WebListItem ();
		}
	}
}
