using System.Collections;
using System.Drawing;

namespace Zenmerio.Common
{
	/// <summary>
	/// Base of objects whose attributes live in an AttributeCollection made only when a value needs
	/// storing; while there is none every attribute reads as unset.
	/// </summary>
	public abstract class AttributeCollectionOwner : IAttributeCollection, IAttributeDictionaryOwner
	{
		protected AttributeCollection _Attributes { get; set; }

		protected AttributeCollectionOwner()
		{
		}

		/// <summary>
		/// A copy of the other's attributes.
		/// </summary>
		protected AttributeCollectionOwner(AttributeCollectionOwner cloneMe)
		{
			_Attributes = AttributeCollection.CloneOrNull(cloneMe?._Attributes);
		}

		/// <summary>
		/// Creates the collection when read.
		/// </summary>
		public AttributeCollection Attributes
		{
			get
			{
				if (_Attributes == null)
				{
					_Attributes = new AttributeCollection();
				}
				return _Attributes;
			}
			set
			{
				_Attributes = value;
			}
		}

		public virtual AttributeCollection GetAttributes(bool createIfNull)
		{
			return createIfNull ? Attributes : _Attributes;
		}

		public AttributeCollection GetAttribRef(bool createIfNull)
		{
			return GetAttributes(createIfNull);
		}

		public void SetAttributes(AttributeCollection attributes)
		{
			if (attributes == null)
			{
				_Attributes = null;
			}
			else
			{
				Attributes.SetAttributes(attributes);
			}
		}

		public void ResetAttributes()
		{
			_Attributes?.ResetAttributes();
		}

		/// <summary>
		/// This owner's attributes become copies of the given ones (none for null).
		/// </summary>
		public void DeepCopyAttributesFrom(AttributeCollection other)
		{
			_Attributes = AttributeCollection.CloneOrNull(other);
		}

		/// <summary>
		/// Copies the other's attributes; where it has none, this owner's are dropped only when
		/// mustPreserveAttributes asks for an exact copy.
		/// </summary>
		public void DeepCopyAttributesFrom(IAttributeCollection other, bool mustPreserveAttributes)
		{
			var otherAttributes = other?.GetAttributes(false);
			if (otherAttributes != null || mustPreserveAttributes)
			{
				DeepCopyAttributesFrom(otherAttributes);
			}
		}

		#region Attributes

		public virtual RectangleF Location
		{
			get { return _Attributes?.Location ?? new RectangleF(float.NaN, float.NaN, float.NaN, float.NaN); }
			set
			{
				bool isNaN = float.IsNaN(value.X) || float.IsNaN(value.Y) || float.IsNaN(value.Width) || float.IsNaN(value.Height);
				if (_Attributes != null || !isNaN)
				{
					Attributes.Location = value;
				}
			}
		}

		public virtual HorizontalAlignmentEnum? HorizontalAlignmentQ
		{
			get { return _Attributes?.HorizontalAlignmentQ; }
			set
			{
				if (_Attributes != null || value.HasValue)
				{
					Attributes.HorizontalAlignmentQ = value;
				}
			}
		}

		public virtual VerticalAlignmentEnum? VerticalAlignmentQ
		{
			get { return _Attributes?.VerticalAlignmentQ; }
			set
			{
				if (_Attributes != null || value.HasValue)
				{
					Attributes.VerticalAlignmentQ = value;
				}
			}
		}

		public virtual BitArray Underline
		{
			get { return _Attributes?.Underline; }
			set
			{
				if (_Attributes != null || value != null)
				{
					Attributes.Underline = value;
				}
			}
		}

		public string AccessibilityLabel
		{
			get { return _Attributes?.AccessibilityLabel; }
			set
			{
				if (_Attributes != null || value != null)
				{
					Attributes.AccessibilityLabel = value;
				}
			}
		}

		public string GhostedText
		{
			get { return _Attributes?.GhostedText; }
			set
			{
				if (_Attributes != null || value != null)
				{
					Attributes.GhostedText = value;
				}
			}
		}

		public string AttributeDisplayString
		{
			get { return _Attributes?.AttributeDisplayString; }
			set
			{
				if (_Attributes != null || value != null)
				{
					Attributes.AttributeDisplayString = value;
				}
			}
		}

		public float MaxWidth
		{
			get { return _Attributes?.MaxWidth ?? float.NaN; }
			set
			{
				if (_Attributes != null || !float.IsNaN(value))
				{
					Attributes.MaxWidth = value;
				}
			}
		}

		public IGetFunctionName OutputForm
		{
			get { return _Attributes?.OutputForm; }
			set
			{
				if (_Attributes != null || value != null)
				{
					Attributes.OutputForm = value;
				}
			}
		}

		#endregion
	}
}
