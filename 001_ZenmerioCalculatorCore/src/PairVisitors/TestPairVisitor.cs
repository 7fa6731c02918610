/*
 * Double dispatch over pairs of elements: VisitPair starts on the second element, and the matching
 * Visit overload appends a two-letter code, first letter for p1's type and second for p2's, to
 * Result.
 */
namespace Zenmerio.Calculator.Core.PairVisitors
{
	public class TestPairVisitor
	{
		public TestPairVisitor()
		{
			// Starts empty so successive visits build up a trace, e.g. visiting (A, B) then (B, B)
			// gives "ABBB".
			this.Result = string.Empty;
		}
		public void VisitPair(Parent p1, Parent p2)
		{
            p2.AcceptRev(this, p1);
		}

		public string Result { get; set; }

		public void Visit(A p1, A p2)
		{
			this.Result += "AA";
		}

		public void Visit(A p1, B p2)
		{
			this.Result += "AB";
		}

		public void Visit(B p1, A p2)
		{
			this.Result += "BA";
		}

		public void Visit(B p1, B p2)
		{
			this.Result += "BB";
		}
	}

	public abstract class Parent
	{
        public abstract void AcceptRev(TestPairVisitor visitor, Parent other);
        public abstract void Accept(TestPairVisitor visitor, A other);
        public abstract void Accept(TestPairVisitor visitor, B other);
	}
}
