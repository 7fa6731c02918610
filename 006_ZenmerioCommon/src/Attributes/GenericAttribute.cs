using System;

namespace Zenmerio.Common
{
	/// <summary>
	/// A node of the attribute tree that holds plists, settings and saved expressions: a string,
	/// number, boolean or date leaf, an array, or a dictionary. The typed Payload readers give the
	/// default when the node holds another kind of value.
	/// </summary>
	public abstract class GenericAttribute
	{
		/// <summary>
		/// The value held, as it is (a list or dictionary of attributes for the containers).
		/// </summary>
		public abstract object PayloadObject { get; }

		public abstract GenericAttribute CloneAttribute();

		/// <summary>
		/// Structural equality: same kind and equal values all the way down.
		/// </summary>
		public abstract bool EqualsAttribute(GenericAttribute other);

		/// <summary>
		/// The plain value: strings, numbers, booleans, dates, and List&lt;object&gt; and
		/// Dictionary&lt;string, object&gt; for the containers. With keepWrappedStrings, strings that
		/// save single-quoted stay attributes so the file writer can quote them.
		/// </summary>
		public abstract object ToNonAttributeObjectRecursively(bool keepWrappedStrings);

		/// <summary>
		/// Leaves go to VisitGeneric; the containers and strings to their own Visit.
		/// </summary>
		public virtual TResult Accept<TResult>(IResultingAttributeVisitor<TResult> visitor)
		{
			return visitor.VisitGeneric(this);
		}

		/// <summary>
		/// A copy in which every string has oldValue replaced by newValue.
		/// </summary>
		public virtual GenericAttribute CloneAttributeButReplaceString(string oldValue, string newValue)
		{
			return CloneAttribute();
		}

		/// <summary>
		/// What is left once content asking for unmet requirements is dropped; null when this node
		/// itself asks for one. Without recursive only this node and an array's entries are checked.
		/// </summary>
		public GenericAttribute TrimWithMetRequirements(Requirements met, bool recursive = true)
		{
			return DoTrimWithMetRequirements(met, recursive);
		}

		protected internal virtual GenericAttribute DoTrimWithMetRequirements(Requirements met, bool recursive)
		{
			return this;
		}

		#region Typed payloads

		public virtual string PayloadString(string defaultValue = null)
		{
			return defaultValue;
		}

		public virtual double PayloadDouble(double defaultValue)
		{
			return defaultValue;
		}

		public virtual float PayloadFloat(float defaultValue)
		{
			return defaultValue;
		}

		public virtual int PayloadInt(int defaultValue)
		{
			return defaultValue;
		}

		public virtual byte PayloadByte(byte defaultValue)
		{
			return defaultValue;
		}

		public virtual DateTime PayloadDateTime(DateTime defaultValue)
		{
			return defaultValue;
		}

		/// <summary>
		/// True or False for a boolean, Maybe for anything else.
		/// </summary>
		public virtual FuzzyBool PayloadBoolQ()
		{
			return FuzzyBool.Maybe;
		}

		#endregion
	}
}
