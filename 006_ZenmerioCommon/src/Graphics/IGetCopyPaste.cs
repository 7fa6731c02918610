namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Gives the objects that copy text from, and paste into, this one (null when none).
	/// </summary>
	public interface IGetCopyPaste : IGetCopyTextObject, IGetPasteTo
	{
	}
}
