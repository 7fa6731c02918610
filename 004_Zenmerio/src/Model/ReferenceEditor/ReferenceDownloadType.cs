namespace Zenmerio.Model.ReferenceEditor
{
	/// <summary>
	/// How a reference package stands against the packages already installed.
	/// </summary>
	public enum ReferenceDownloadType
	{
		Unknown,
		New,
		Update,
		AlreadyHave,
		Requested,
		InitialAvailable,
		UpdateAvailable,
		NoneAvailable
	}
}
