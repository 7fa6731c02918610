namespace Zenmerio.Calculator.ReferenceResources
{
	/// <summary>
	/// State of the fetch of the list of reference packages available for download.
	/// </summary>
	public enum MathrefDownloadState
	{
		Untried,
		Requested,
		Downloading,
		Downloaded,
		NoInternet,
		Failed,
		RetryFailed,
		RedownloadFailed
	}
}
