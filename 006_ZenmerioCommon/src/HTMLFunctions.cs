/*
 * Base class for assembling HTML around a body. Subclasses supply the absolute CSS path, and the
 * prefix gets the model's CSS path substituted in.
 */
using System;

namespace Zenmerio.Common
{
	public abstract class HTMLFunctions
	{
		protected HTMLFunctions()
		{
		}

		public const string CSSPathTemplate = "__CSSPath__";

		public virtual string DefaultBaseUrlString() => "SomeFile.html";

		public virtual string ResolveHTMLPrefix(string rawPrefix, IGetCSSPath model)
		{
			// Null prefixes, bodies and suffixes become empty strings. Every occurrence of
			// CSSPathTemplate in the prefix is replaced, so a prefix holding it twice gets the
			// path in both places.
			var ret = rawPrefix ?? "";
			var csspath = model.GetCSSPath();
			return ret.Replace(CSSPathTemplate, csspath);
		}

		public virtual string ResolveHTMLBody(string rawBody) => rawBody ?? "";

		public virtual string ResolveHTMLSuffix(string rawSuffix) => rawSuffix ?? "";

		public abstract string AbsoluteCssPath();
	}
}
