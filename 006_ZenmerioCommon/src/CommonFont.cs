using System;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
	/// <summary>
	/// The font a style sheet chooses: point size, bold and italic. The platform picks the
	/// family. Read-only from outside; MutableCoreFont adds the setters.
	/// </summary>
	public class CommonFont
	{
		protected float _PointSize { get; set; }
		protected bool _Bold { get; set; }
		protected bool _Italic { get; set; }

		/// <summary>
		/// A point size of -1 means none was given.
		/// </summary>
		public CommonFont() : this(-1f, false, false)
		{
		}

		public CommonFont(float pointSize, bool isBold = false, bool isItalic = false)
		{
			_PointSize = pointSize;
			_Bold = isBold;
			_Italic = isItalic;
		}

		public CommonFont(CommonFont otherFont)
		{
			DeepCopyIvarsFrom(otherFont);
		}

		public float GetPointSize()
		{
			return _PointSize;
		}

		public bool GetBold()
		{
			return _Bold;
		}

		public bool GetItalic()
		{
			return _Italic;
		}

		/// <summary>
		/// Fonts whose sizes round up to the same whole point share a hash, e.g. 11.2 and 12 pt.
		/// Bold and italic set separate high bits.
		/// </summary>
		public int CacheHash
		{
			get
			{
				var result = (int)(_PointSize + 0.99999f);
				if (_Bold)
				{
					result += 0x00010000;
				}
				if (_Italic)
				{
					result += 0x00020000;
				}
				return result;
			}
		}

		/// <summary>
		/// Copies size, bold and italic. A null font leaves this one unchanged.
		/// </summary>
		public void DeepCopyIvarsFrom(CommonFont otherFont)
		{
			if (otherFont != null)
			{
				_PointSize = otherFont._PointSize;
				_Bold = otherFont._Bold;
				_Italic = otherFont._Italic;
			}
		}

		/// <summary>
		/// A new font of the same style at the given size; this one is left unchanged.
		/// </summary>
		public CommonFont FontWithSize(float pointSize)
		{
			return new CommonFont(pointSize, _Bold, _Italic);
		}

		/// <summary>
		/// A new font whose size is this size times factor, rounded to a whole point, and no
		/// smaller than minimumSize. For example, 12 pt times 1.5 with a minimum of 20 gives 20.
		/// </summary>
		public CommonFont Times(float factor, float minimumSize = float.MinValue)
		{
			var size = (_PointSize * factor).RoundToFloat();
			if (size < minimumSize)
			{
				size = minimumSize;
			}
			return FontWithSize(size);
		}

		/// <summary>
		/// Compares point sizes exactly, so 11.9 and 12 are unequal.
		/// </summary>
		public bool EqualsFont(CommonFont otherFont)
		{
			return otherFont != null && _PointSize == otherFont._PointSize && _Bold == otherFont._Bold && _Italic == otherFont._Italic;
		}

		public override string ToString()
		{
			return _PointSize + "pt" + (_Bold ? " bold" : "") + (_Italic ? " italic" : "");
		}
	}
}
