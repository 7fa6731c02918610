/*
 * Holds the integer overflow threshold as a power of two and stores it under
 * "OverflowAbovePowerOf2", with a default of 4096. The upper bound 2^n and the lower bound -2^n
 * are computed lazily from that power. Changing the power clears both cached bounds.
 */
using System.Numerics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	public class OverflowSettings : DictionaryOperationTarget
	{
		private const string OverflowKey = "OverflowAbovePowerOf2";
		private int _IntegerOverflowPowerOf2 { get; set; }
		public int IntegerOverflowPowerOf2
		{
			get
			{
				return(_IntegerOverflowPowerOf2);
			}
			set
			{
				if (value != _IntegerOverflowPowerOf2)
				{
					_IntegerOverflowPowerOf2 = value;
					// Zero marks a bound as not yet computed. For any power of zero or more, 1 <<
					// n is never zero, so the marker cannot collide with a real bound.
					_IntegerOverflowAbove = 0; // Will be computed the next time this is needed.
					_IntegerUnderflowBelow = 0;
				}
			}
		}
		
		private BigInteger _IntegerOverflowAbove { get; set; }
		private BigInteger _IntegerUnderflowBelow { get; set; }
		public BigInteger IntegerOverflowAbove
		{
			get
			{
				if(_IntegerOverflowAbove == 0)
				{
					// For example, a power of 8 gives 256, and the default of 4096 gives 2^4096.
					_IntegerOverflowAbove = BigInteger.One << _IntegerOverflowPowerOf2;
				}
				return(_IntegerOverflowAbove);
			}
		}

		public BigInteger IntegerUnderflowBelow
		{
			get
			{
				if (_IntegerUnderflowBelow == 0)
				{
					// Mirrors the upper bound. A power of 8 gives -256.
					_IntegerUnderflowBelow = -1 * (BigInteger.One << _IntegerOverflowPowerOf2);
				}
				return (_IntegerUnderflowBelow);
			}
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			IntegerOverflowPowerOf2 = op.PerformInt(IntegerOverflowPowerOf2, OverflowKey, 4096);
		}
	}
}
