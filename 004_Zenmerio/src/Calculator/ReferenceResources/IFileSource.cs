namespace Zenmerio.Calculator.ReferenceResources
{
	/// <summary>
	/// A file the platform hands the app at launch (for example a reference package opened from
	/// another app), returned by CalculatorReferenceFunctions.LaunchFileSource.
	/// </summary>
	public interface IFileSource
	{
	}
}
