/*
 * Style sheet that answers only padding, through a delegate given at construction; all other
 * lookups stay null.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
	internal class PaddingStyleSheet : EmptyStyleSheet
	{
		public PaddingStyleSheet(Func<IStylable,ThicknessF?> paddingGetter)
		{
			_PaddingGetter = paddingGetter;
		}

		private Func<IStylable,ThicknessF?> _PaddingGetter { get; set; }
		
		public override ThicknessF? GetPaddingQ(IStylable target) 
		{
			// A null delegate yields null padding instead of throwing.
			ThicknessF? result = _PaddingGetter?.Invoke(target);
			return result;
		}
	}
}
