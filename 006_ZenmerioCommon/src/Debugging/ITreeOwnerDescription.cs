namespace Zenmerio.Common.Debugging
{
	/// <summary>
	/// Any class that can return its tree owner should implement this interface.
	/// </summary>
	public interface ITreeOwnerDescription
	{
		/// <summary>
		/// May return null when no owner can be found.
		/// </summary>
		ITreeDescription TryGetOwner();
	}
}
