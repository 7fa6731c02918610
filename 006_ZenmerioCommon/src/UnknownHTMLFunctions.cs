/*
 * A fallback HTMLFunctions that reports a fixed placeholder CSS path and inherits everything else.
 */
namespace Zenmerio.Common
{
	public class UnknownHtmlFunctions : HTMLFunctions
	{
		public override string AbsoluteCssPath() => "/UnknownCssPath";
	}
}
