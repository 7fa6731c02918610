/*
 * The constructor passes null for both base arguments and starts RootElements as an empty list, so
 * root text elements can be added straight away.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	partial class PolynomialSolutionElement
	{
		public PolynomialSolutionElement()
			: base(null, null)
		{
			this.RootElements = new List<TextElement>();
		}

		public List<TextElement> RootElements { get; set; }
	}
}
