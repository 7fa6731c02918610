namespace Zenmerio.Calculator.Core.PairVisitors
{
	/// <summary>
	/// The two kinds TestPairVisitor tells apart. AcceptRev is called on the second of the pair
	/// with the first; it calls the first's Accept with itself, whose Visit overload then knows
	/// both types.
	/// </summary>
	public class A : Parent
	{
		public override void AcceptRev(TestPairVisitor visitor, Parent other)
		{
			other.Accept(visitor, this);
		}

		public override void Accept(TestPairVisitor visitor, A other)
		{
			visitor.Visit(this, other);
		}

		public override void Accept(TestPairVisitor visitor, B other)
		{
			visitor.Visit(this, other);
		}
	}

	public class B : Parent
	{
		public override void AcceptRev(TestPairVisitor visitor, Parent other)
		{
			other.Accept(visitor, this);
		}

		public override void Accept(TestPairVisitor visitor, A other)
		{
			visitor.Visit(this, other);
		}

		public override void Accept(TestPairVisitor visitor, B other)
		{
			visitor.Visit(this, other);
		}
	}
}
