/*
 * Final fallback sheet with white text on black. It acts as its own stylable, has no parent,
 * ignores new sheets and reports itself as last resort.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class LastResortStyleSheet : GenericTextStyleSheet, IStylable
	{
		public IStyleSheet GetStyleSheet() => this;


		IStylable IGetParent<IStylable>.GetParent() => null;

		public void SetStyleSheet(IStyleSheet value)
		{
			
		}

		public bool IsText() => false;

		public override bool IsLastResort() => true;

		public LastResortStyleSheet() : base(Color.White, Color.Black)
		{
			
		}
	}
}
