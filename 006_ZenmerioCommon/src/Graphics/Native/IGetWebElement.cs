namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native web view that gives back the web element it shows.
	/// </summary>
	public interface IGetWebElement
	{
		IWebElement GetWebElement();
	}
}
