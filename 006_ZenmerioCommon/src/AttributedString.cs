using System;
using System.Collections;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	/// <summary>
	/// Text with a font, a colour and layout attributes (alignment, underline, accessibility
	/// label and the rest of its AttributeCollection). Elements build one, TextSizing measures
	/// it and GraphicsContext draws it. The font comes from FontGetter, so a style sheet change
	/// shows without rebuilding the string; a drawing font size, set when the text is shrunk to
	/// fit, overrides the size for drawing only.
	/// </summary>
	public class AttributedString : IAttributedString
	{
		#region Construction

		public AttributedString() : this("", (Func<CommonFont>)null, Color.Black)
		{
		}

		/// <summary>
		/// Black text in the last-resort font.
		/// </summary>
		public AttributedString(string text) : this(text, (Func<CommonFont>)null, Color.Black)
		{
		}

		public AttributedString(string text, CommonFont font) : this(text, font, Color.Black)
		{
		}

		public AttributedString(string text, CommonFont font, Color foregroundColor, AttributeCollection attributes = null)
			: this(text, () => font, foregroundColor, attributes)
		{
		}

		/// <summary>
		/// The string gets its own copy of attributes.
		/// </summary>
		public AttributedString(string text, Func<CommonFont> fontGetter, Color foregroundColor, AttributeCollection attributes = null)
		{
			_Text = text;
			FontGetter = fontGetter;
			_TextColor = foregroundColor;
			if (attributes != null)
			{
				SetAttributes(attributes);
			}
		}

		public AttributedString(string text, CommonFont font, Color foregroundColor, HorizontalAlignmentEnum horizontalAlignmentEnum, VerticalAlignmentEnum? verticalAlignmentEnum = null)
			: this(text, () => font, foregroundColor, horizontalAlignmentEnum, verticalAlignmentEnum)
		{
		}

		public AttributedString(string text, Func<CommonFont> fontGetter, Color foregroundColor, HorizontalAlignmentEnum horizontalAlignmentEnum, VerticalAlignmentEnum? verticalAlignmentEnum = null)
			: this(text, fontGetter, foregroundColor)
		{
			HorizontalAlignmentQ = horizontalAlignmentEnum;
			VerticalAlignmentQ = verticalAlignmentEnum;
		}

		/// <summary>
		/// A copy: the same text, tag, font getter, colour and drawing size, with its own copy of
		/// the attributes.
		/// </summary>
		public AttributedString(IAttributedString other)
		{
			DeepCopyIvarsFrom(other);
		}

		static AttributedString _SharedInvisibleAttributedString { get; set; }

		/// <summary>
		/// An empty, transparent string shared by the buttons that show only an image.
		/// </summary>
		public static AttributedString SharedInvisibleAttributedString
		{
			get
			{
				if (_SharedInvisibleAttributedString == null)
				{
					_SharedInvisibleAttributedString = new AttributedString("", () => LastResorts.Font, Color.Transparent);
				}
				return _SharedInvisibleAttributedString;
			}
		}

		#endregion

		#region Text, font and colour

		string _Text { get; set; }

		/// <summary>
		/// Setting the text drops the drawing font size, which was fitted to the old text.
		/// </summary>
		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				_Text = value;
				_DrawingFontSize = float.NaN;
			}
		}

		public void SetText(string text)
		{
			Text = text;
		}

		/// <summary>
		/// For a text that takes the place of the fitted one, e.g. the part before the cursor.
		/// </summary>
		public void SetTextWithoutClearingDrawingFontSize(string text)
		{
			_Text = text;
		}

		public string Tag { get; set; }

		public Func<CommonFont> FontGetter { get; set; }

		/// <summary>
		/// NaN while no size has been fitted.
		/// </summary>
		float _DrawingFontSize { get; set; } = float.NaN;

		public void SetDrawingFontSize(float pointSize)
		{
			_DrawingFontSize = pointSize;
		}

		public float GetDrawingFontSize()
		{
			return _DrawingFontSize;
		}

		/// <summary>
		/// The getter's font, or LastResorts.Font when there is none. For drawing, a fitted
		/// drawing size replaces the point size.
		/// </summary>
		public CommonFont GetFont(bool forDrawing)
		{
			var font = FontGetter?.Invoke() ?? LastResorts.Font;
			if (forDrawing && !float.IsNaN(_DrawingFontSize))
			{
				font = font.FontWithSize(_DrawingFontSize);
			}
			return font;
		}

		/// <summary>
		/// The font as set, without a fitted drawing size; setting it fixes the font (no getter).
		/// </summary>
		public CommonFont BaseFont
		{
			get
			{
				return FontGetter?.Invoke();
			}
			set
			{
				FontGetter = () => value;
			}
		}

		/// <summary>
		/// Moves the drawing font size by delta points, starting from the font's size when none
		/// has been fitted yet.
		/// </summary>
		public void ChangeDrawingFontSize(float delta)
		{
			var current = float.IsNaN(_DrawingFontSize) ? GetFont(false).GetPointSize() : _DrawingFontSize;
			_DrawingFontSize = current + delta;
		}

		public int Length
		{
			get
			{
				return _Text?.Length ?? 0;
			}
		}

		Color _TextColor { get; set; }

		public Color Color
		{
			get
			{
				return _TextColor;
			}
			set
			{
				_TextColor = value;
			}
		}

		public Color GetTextColor()
		{
			return _TextColor;
		}

		public void SetTextColor(Color color)
		{
			_TextColor = color;
		}

		/// <summary>
		/// Copies text, tag, font getter, colour and drawing size, and replaces the attributes
		/// with a copy of the other string's (none when it has none).
		/// </summary>
		public void DeepCopyIvarsFrom(IAttributedString other)
		{
			_Text = other.Text;
			Tag = other.Tag;
			FontGetter = other.FontGetter;
			_TextColor = other.GetTextColor();
			var otherString = other as AttributedString;
			_DrawingFontSize = otherString?._DrawingFontSize ?? float.NaN;
			var otherAttributes = other.GetAttributes(false);
			_Attributes = null;
			if (otherAttributes != null)
			{
				Attributes.SetAttributes(otherAttributes);
			}
		}

		/// <summary>
		/// The label set for screen readers, else the text itself.
		/// </summary>
		public string GetAccessibilityLabel(bool tryHard = false)
		{
			var label = GetAttributes(false)?.AccessibilityLabel;
			return label ?? Text;
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Null until an attribute is set; while null every attribute reads as unset.
		/// </summary>
		AttributeCollection _Attributes { get; set; }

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

		public AttributeCollection GetAttributes(bool createIfNull)
		{
			return createIfNull ? Attributes : _Attributes;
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

		public RectangleF Location
		{
			get
			{
				return _Attributes?.Location ?? RectangleFAdditions.NaN;
			}
			set
			{
				if (_Attributes != null || !value.IsNaN())
				{
					Attributes.Location = value;
				}
			}
		}

		public HorizontalAlignmentEnum? HorizontalAlignmentQ
		{
			get
			{
				return _Attributes?.HorizontalAlignmentQ;
			}
			set
			{
				if (_Attributes != null || value.HasValue)
				{
					Attributes.HorizontalAlignmentQ = value;
				}
			}
		}

		public VerticalAlignmentEnum? VerticalAlignmentQ
		{
			get
			{
				return _Attributes?.VerticalAlignmentQ;
			}
			set
			{
				if (_Attributes != null || value.HasValue)
				{
					Attributes.VerticalAlignmentQ = value;
				}
			}
		}

		/// <summary>
		/// With overwrite off, an alignment the string already has stays.
		/// </summary>
		public void SetHorizontalAlignmentQ(HorizontalAlignmentEnum? value, bool overwrite = true)
		{
			if (overwrite || !HorizontalAlignmentQ.HasValue)
			{
				HorizontalAlignmentQ = value;
			}
		}

		public void SetVerticalAlignmentQ(VerticalAlignmentEnum? value, bool overwrite = true)
		{
			if (overwrite || !VerticalAlignmentQ.HasValue)
			{
				VerticalAlignmentQ = value;
			}
		}

		/// <summary>
		/// The vertical alignment, LastResorts' when none is set.
		/// </summary>
		public VerticalAlignmentEnum VerticalAlignment
		{
			get
			{
				return VerticalAlignmentQ ?? LastResorts.VerticalAlignment;
			}
		}

		/// <summary>
		/// One bit per character; set bits are drawn underlined.
		/// </summary>
		public BitArray Underline
		{
			get
			{
				return _Attributes?.Underline;
			}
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
			get
			{
				return _Attributes?.AccessibilityLabel;
			}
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
			get
			{
				return _Attributes?.GhostedText;
			}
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
			get
			{
				return _Attributes?.AttributeDisplayString;
			}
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
			get
			{
				return _Attributes?.MaxWidth ?? float.NaN;
			}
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
			get
			{
				return _Attributes?.OutputForm;
			}
			set
			{
				if (_Attributes != null || value != null)
				{
					Attributes.OutputForm = value;
				}
			}
		}

		#endregion

		/// <summary>
		/// Same text, same colour and fonts that EqualsFont reports equal.
		/// </summary>
		public bool EqualsTextFontColor(IAttributedString other)
		{
			return other != null
				&& Text == other.Text
				&& _TextColor.ToArgb() == other.GetTextColor().ToArgb()
				&& GetFont(false).EqualsFont(other.GetFont(false));
		}

		public override string ToString()
		{
			return "\"" + Text + "\" " + GetFont(false) + " " + _TextColor.Name;
		}
	}
}
