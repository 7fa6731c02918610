using System.Drawing;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Designed around wrapping native web views.
	/// </summary>
	public interface IWebElement : IElement, IHTML
	{
		/// <summary>
		/// Relative links in the HTML resolve against this base URL.
		/// </summary>
		string GetBaseUrlString();
		bool TrustedSource();
	}
}
