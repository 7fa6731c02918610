using System;

namespace Zenmerio.Common
{
	/// <summary>
	/// Visits the attribute kinds; the kinds not overridden go to VisitGeneric, which gives the
	/// default result.
	/// </summary>
	public abstract class AttributeVisitor<TResult> : IResultingAttributeVisitor<TResult>
	{
		public virtual TResult VisitGeneric(GenericAttribute attribute)
		{
			return default(TResult);
		}

		public virtual TResult Visit(DictionaryAttribute attribute)
		{
			return VisitGeneric(attribute);
		}

		public virtual TResult Visit(ArrayAttribute attribute)
		{
			return VisitGeneric(attribute);
		}

		public virtual TResult Visit(StringAttribute attribute)
		{
			return VisitGeneric(attribute);
		}
	}

	/// <summary>
	/// Turns a T into an attribute and, by visiting, back. Converters that fill an existing object
	/// are told which one through Setup first.
	/// </summary>
	public abstract class AttributeConverter<T> : AttributeVisitor<T>, IAttributeConverter<T>
	{
		public abstract GenericAttribute ToAttribute(T t);

		/// <summary>
		/// Null gives the default.
		/// </summary>
		public T FromAttribute(GenericAttribute attribute)
		{
			return attribute == null ? default(T) : attribute.Accept(this);
		}

		/// <summary>
		/// Gives the object to fill; without force a converter may keep the one it has.
		/// </summary>
		public virtual void Setup(Func<T> makeTarget, bool force)
		{
		}
	}

	/// <summary>
	/// Stores a T through another converter's type TMid.
	/// </summary>
	public abstract class ComposingAttributeConverter<T, TMid> : AttributeConverter<T>
	{
		public AttributeConverter<TMid> Inner { get; private set; }

		protected ComposingAttributeConverter(AttributeConverter<TMid> inner)
		{
			Inner = inner;
		}

		public abstract T FromMid(TMid mid);

		public abstract TMid ToMid(T t);

		public override GenericAttribute ToAttribute(T t)
		{
			return Inner.ToAttribute(ToMid(t));
		}

		public override T VisitGeneric(GenericAttribute attribute)
		{
			return FromMid(Inner.VisitGeneric(attribute));
		}

		public override T Visit(DictionaryAttribute attribute)
		{
			return FromMid(Inner.Visit(attribute));
		}

		public override T Visit(ArrayAttribute attribute)
		{
			return FromMid(Inner.Visit(attribute));
		}

		public override T Visit(StringAttribute attribute)
		{
			return FromMid(Inner.Visit(attribute));
		}
	}
}
