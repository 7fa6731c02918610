/*
 * A float-based measure in which NaN marks an empty value. Addition and subtraction read empty
 * operands as zero, but multiplication and division use the raw floats, so NaN carries through:
 * Empty + 3 gives 3, while Empty * 3 stays empty. Implicit conversions let floats and measures mix
 * freely.
 */
namespace Zenmerio.Common
{
	using System.Linq;

	public struct LinearMeasure
	{
		public static LinearMeasure Empty = float.NaN;
		public static LinearMeasure MinValue = float.MinValue;
		public static LinearMeasure MaxValue = float.MaxValue;

		public float Value { get; set; }
		/// <summary>
		/// Coalesce skips the NaN and falls back to 0f, so an empty measure reads as 0 here.
		/// </summary>
		public float ValueOrDefault => Coalesce(Value, 0f);

		public LinearMeasure(float p) : this()
		{
			this.Value = p;
		}

		public bool IsEmpty => float.IsNaN(Value);

		public static implicit operator float(LinearMeasure m) => m.Value;

		public static implicit operator LinearMeasure(float p) => new LinearMeasure(p);

		/// <summary>
		/// Float NaN never equals itself, so without the first test two empty measures would
		/// compare unequal.
		/// </summary>
		public static bool operator ==(LinearMeasure m1, LinearMeasure m2) =>
			(float.IsNaN(m1.Value) && float.IsNaN(m2.Value)) || m1.Value == m2.Value;

		public static bool operator !=(LinearMeasure m1, LinearMeasure m2) => !(m1 == m2);

		public static LinearMeasure operator +(LinearMeasure m1, LinearMeasure m2) =>
			m1.ValueOrDefault + m2.ValueOrDefault;

		public static LinearMeasure operator -(LinearMeasure m1, LinearMeasure m2) =>
			m1.ValueOrDefault - m2.ValueOrDefault;

		public static LinearMeasure operator *(LinearMeasure m1, LinearMeasure m2) =>
			m1.Value * m2.Value;

		public static LinearMeasure operator /(LinearMeasure m1, LinearMeasure m2) =>
			m1.Value / m2.Value;

		public LinearMeasure RoundedUp =>
			IsEmpty ? this : (float)System.Math.Ceiling(Value);

		/// <summary>
		/// When every entry is empty, or none is given, FirstOrDefault yields the default struct,
		/// whose Value is 0.
		/// </summary>
		public static LinearMeasure Coalesce(params LinearMeasure[] measures) =>
			measures.SkipWhile(m => m.IsEmpty).FirstOrDefault();

		public override bool Equals(object obj) =>
			obj is LinearMeasure m ? this == m : object.Equals(Value, obj);

		public override int GetHashCode() => Value.GetHashCode();

		public override string ToString() => Value.ToString();
	}
}
