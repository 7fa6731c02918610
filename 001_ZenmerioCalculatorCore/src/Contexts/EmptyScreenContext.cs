/*
 * Placeholder screen with the fixed title "Unimplemented Screen" that allows ads but has no
 * buildable content.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class EmptyScreenContext : AbstractScreenContext
	{
		public override ScreenContextType GetScreenContextType()
		{
			return ScreenContextType.Unimplemented;
		}

		public override bool CanHaveAd()
		{
			return true;
		}

		public override TitleBarInfo GetTitleBarInfo()
		{
			return new TitleBarInfo(title: "Unimplemented Screen");
		}

		/// <summary>
		/// Any attempt to build content, such as the base GetContentElement on first call, ends in
		/// NotSupportedException.
		/// </summary>
		protected override IElement CreateElement()
		{
			throw new NotSupportedException();
		}
	}
}
