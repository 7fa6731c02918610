/*
 * Holds the leaves that are not text. A generic value holder supplies payload, equality and text.
 * A numeric layer maps every number onto double, so one set of checked conversions serves ints,
 * bytes, floats and doubles. Booleans and dates answer only their own readers.
 */
using System;
using System.Globalization;

namespace Zenmerio.Common
{
	/// <summary>
	/// A leaf holding one plain value (number, boolean or date).
	/// </summary>
	public abstract class ValueAttribute<T> : GenericAttribute
	{
		public T Payload { get; private set; }

		protected ValueAttribute(T value)
		{
			Payload = value;
		}

		public override object PayloadObject => Payload;

		public override bool EqualsAttribute(GenericAttribute other)
		{
			var otherValue = other as ValueAttribute<T>;
			// Requiring the same runtime type keeps, for instance, an IntAttribute and a
			// DoubleAttribute that both hold 1 unequal.
			return otherValue != null && otherValue.GetType() == GetType() && Equals(otherValue.Payload, Payload);
		}

		public override object ToNonAttributeObjectRecursively(bool keepWrappedStrings)
		{
			return Payload;
		}

		public override string ToString()
		{
			// The invariant culture keeps the decimal point a dot whatever the machine's settings.
			return Convert.ToString(Payload, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A number leaf: every numeric reader answers, ints and bytes only for whole numbers in
	/// range.
	/// </summary>
	public abstract class NumberAttribute<T> : ValueAttribute<T>
	{
		protected NumberAttribute(T value) : base(value)
		{
		}

		protected abstract double AsDouble { get; }

		public override double PayloadDouble(double defaultValue)
		{
			return AsDouble;
		}

		public override float PayloadFloat(float defaultValue)
		{
			// Narrowing a large double such as 1e300 gives infinity rather than the default.
			return (float)AsDouble;
		}

		public override int PayloadInt(int defaultValue)
		{
			var d = AsDouble;
			// Whole and in range only: 3.0 gives 3, while 3.5, 3e10 and NaN (Floor(NaN) is not
			// equal to NaN) give the default.
			return (Math.Floor(d) == d && d >= int.MinValue && d <= int.MaxValue) ? (int)d : defaultValue;
		}

		public override byte PayloadByte(byte defaultValue)
		{
			var d = AsDouble;
			// 300 and -1 fall outside 0 to 255 and give the default, as does 2.5.
			return (Math.Floor(d) == d && d >= byte.MinValue && d <= byte.MaxValue) ? (byte)d : defaultValue;
		}
	}

	public class DoubleAttribute : NumberAttribute<double>
	{
		public DoubleAttribute(double value) : base(value)
		{
		}

		protected override double AsDouble => Payload;

		public override GenericAttribute CloneAttribute() => new DoubleAttribute(Payload);

		public override string ToString()
		{
			// "R" writes enough digits for the text to parse back to the same double.
			return Payload.ToString("R", CultureInfo.InvariantCulture);
		}
	}

	public class FloatAttribute : NumberAttribute<float>
	{
		public FloatAttribute(float value) : base(value)
		{
		}

		protected override double AsDouble => Payload;

		public override GenericAttribute CloneAttribute() => new FloatAttribute(Payload);
	}

	public class IntAttribute : NumberAttribute<int>
	{
		public IntAttribute(int value) : base(value)
		{
		}

		protected override double AsDouble => Payload;

		public override GenericAttribute CloneAttribute() => new IntAttribute(Payload);
	}

	public class ByteAttribute : NumberAttribute<byte>
	{
		public ByteAttribute(byte value) : base(value)
		{
		}

		protected override double AsDouble => Payload;

		public override GenericAttribute CloneAttribute() => new ByteAttribute(Payload);
	}

	public class BooleanAttribute : ValueAttribute<bool>
	{
		public BooleanAttribute(bool value) : base(value)
		{
		}

		public override GenericAttribute CloneAttribute() => new BooleanAttribute(Payload);

		public override FuzzyBool PayloadBoolQ()
		{
			return Payload ? FuzzyBool.True : FuzzyBool.False;
		}

		public override string ToString()
		{
			// Lowercase, unlike bool.ToString, matching JSON's true and false.
			return Payload ? "true" : "false";
		}
	}

	public class DateAttribute : ValueAttribute<DateTime>
	{
		public DateAttribute(DateTime value) : base(value)
		{
		}

		public override GenericAttribute CloneAttribute() => new DateAttribute(Payload);

		public override DateTime PayloadDateTime(DateTime defaultValue)
		{
			return Payload;
		}

		public override string ToString()
		{
			// "o" is the round-trip ISO 8601 form, which keeps the DateTime kind and full tick
			// precision.
			return Payload.ToString("o", CultureInfo.InvariantCulture);
		}
	}
}
