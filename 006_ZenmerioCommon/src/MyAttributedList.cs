/*
 * A MyList that carries an optional AttributeCollection of layout and display settings such as
 * location, alignment, ghosted text and max width. Most getters read the collection without
 * creating it and fall back to a default (NaN, Center or null). Setters go through
 * CoalescingSetter, which creates the collection only for a value that is not the special unset
 * value. Setting unset values on a list without attributes therefore leaves the collection null.
 * Attributes and AccessibilityLabel are the exceptions: they create the collection on any access.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;

namespace Zenmerio.Common
{
	[Serializable, ObfuscationAttribute(Exclude = true)]
	public class MyAttributedList<T> : MyList<T>, IAttributeCollection, IAttributeDictionaryOwner
	{
		public MyAttributedList()
		{
		}

        public MyAttributedList(T entry): base(entry)
        {
        }

        public MyAttributedList(IEnumerable<T> entries): base(entries)
        {
        }

        protected AttributeCollection _Attributes { get; set; }

		/// <summary>
		/// Reading this property creates an empty collection when none exists; call
		/// GetAttributes(false) to look without creating one.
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

        public void ResetAttributes()
        {
            // Passing false means a list with no collection stays without one.
            var attributes = GetAttributes(false);
            attributes?.ResetAttributes();
        }

        public void SetAttributes(AttributeCollection attributes)
        {
            // Null drops the whole collection; any other value goes to SetAttributes on this
            // list's collection, which is created first if absent.
            if (attributes == null)
            {
                Attributes = null;
            }
            else
            {
                Attributes.SetAttributes(attributes);
            }
        }

        public virtual AttributeCollection GetAttributes(bool createIfNull)
        {
            // True returns the lazily created collection; false returns the backing field, which
            // may be null.
            return createIfNull ? Attributes : _Attributes;
        }

        #region Attributes

        public virtual RectangleF Location
        {
            get
            {
                // With no collection the location reads as RectangleFAdditions.NaN.
                var result = RectangleFAdditions.NaN;
                if (_Attributes != null)
                {
                    result = _Attributes.Location;
                }
                return result;
            }
            set
            {
                //if we didn't already have attributes,
                //only save the attributes if it's not NaN
                if (_Attributes != null || !value.IsNaN())
                {
                    Attributes.Location = value;
                }
            }
        }

        void NullCoalescingSetter<T2>(Action<AttributeCollection> action, T2 value)
            where T2 : class
        {
            // For reference types such as strings, null is the unset value.
            CoalescingSetter<T2>(action, value, (T2 v) => v == null);
        }

        void CoalescingSetter<T2>(Action<AttributeCollection> action, T2 value, Predicate<T2> valueIsSpecial)
        { 
            // An unset value does not create a collection, so with none present the call does
            // nothing. An existing collection still gets the action, so the unset value overwrites
            // what it stored. Example: setting GhostedText to null on a list with attributes
            // clears the text there.
            bool createIfNull = !valueIsSpecial(value);
            AttributeCollection attributes = GetAttributes(createIfNull);
            if (attributes != null)
            {
                action(attributes);
            }
        }

        public virtual VerticalAlignmentEnum? VerticalAlignmentQ
        {
            get
            {
                var attributes = GetAttributes(false);
                // A missing collection gives null instead of being created.
                var result = attributes?.VerticalAlignmentQ;
                return result;
            }
            set
            {
                CoalescingSetter<VerticalAlignmentEnum?>
                (
                    (AttributeCollection a) => a.VerticalAlignmentQ = value,
                    value,
                    v => !v.HasValue
                );
            }
        }

        public virtual VerticalAlignmentEnum VerticalAlignment
        {
            get
            {
                var q = VerticalAlignmentQ;
                // An unset alignment reads as Center, here and in HorizontalAlignment.
                var result = q ?? VerticalAlignmentEnum.Center;
                return result;
            }
        }

        public virtual System.Collections.BitArray Underline
        {
            // Always reads null, and any value set is ignored.
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string AccessibilityLabel
        {
            get
            {
                // Unlike the other accessors, both reading and writing create the collection.
                var result = Attributes.AccessibilityLabel;
                return result;
            }
            set
            {
                Attributes.AccessibilityLabel = value;
            }
        }

		public virtual HorizontalAlignmentEnum? HorizontalAlignmentQ
		{
			get
			{
                var attributes = GetAttributes(false);
                var result = attributes?.HorizontalAlignmentQ;
                return result;
			}
			set
			{
                CoalescingSetter<HorizontalAlignmentEnum?>
                (
                    (AttributeCollection a) => a.HorizontalAlignmentQ = value,
                    value,
                    v => !v.HasValue
                );
			}
		}

        public virtual HorizontalAlignmentEnum HorizontalAlignment
        {
            get
            {
                var q = HorizontalAlignmentQ;
                var result = q ?? HorizontalAlignmentEnum.Center;
                return result;
            }
        }

        public string GhostedText
        {
            get
            {
                var attributes = GetAttributes(false);
                var result = attributes?.GhostedText;
                return result;
            }
            set
            {
                NullCoalescingSetter<string>
                (
                    a => a.GhostedText = value,
                    value
                );
            }
        }

        public string AttributeDisplayString
        {
            get
            {
                var attributes = GetAttributes(false);
                var result = attributes?.AttributeDisplayString;
                return result;
            }
            set
            {
                NullCoalescingSetter<string>
                (
                    a => a.AttributeDisplayString = value,
                    value
                );
            }
        }

        public float MaxWidth
        {
            get
            {
                var attributes = GetAttributes(false);
                // A missing collection reads as NaN, the same value the setter treats as unset.
                var result = attributes?.MaxWidth ?? Single.NaN;
                return result;
            }
            set
            {
                CoalescingSetter<float>
                (
                    a => a.MaxWidth = value,
                    value,
                    v => float.IsNaN(v)
                );
            }
        }

        public IGetFunctionName OutputForm
        {
            get
            {
                var attributes = GetAttributes(false);
                var result = attributes?.OutputForm;
                return result;
            }
            set
            {
                CoalescingSetter<IGetFunctionName>
                (
                    a => a.OutputForm = value,
                    value,
                    v => v == null
                );
            }
        }

        public RectangleF LocationQ
        {
            get
            {
                // Uses the same Location slot as Location, with the same rule: NaN is stored only
                // when a collection already exists.
                var result = GetAttributes(false)?.Location ?? RectangleFAdditions.NaN;
                return result;
            }
            set
            {
                CoalescingSetter<RectangleF>
                (
                    a => a.Location = value,
                    value,
                    v => v.IsNaN()
                );
            }
        }

        #endregion
    }

}
