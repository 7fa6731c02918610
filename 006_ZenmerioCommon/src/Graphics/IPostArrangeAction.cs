/*
 * Layout object carrying a settable Action for after arranging.
 */
using System;
namespace Zenmerio.Common.Graphics
{
	public interface IPostArrangeAction : ILayout
	{
		Action PostArrangeAction { get; set; }
	}
}
