/*
 * Holds the settings of one keyboard layout, with constructor defaults of a transparent
 * background, key margin 4, an empty requirement list and a default geometry config.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Keyboard
{
	public class KeyboardLayout
	{
		public KeyboardLayout()
		{
			UpperLeft = default(Point);
			Requirements = new List<string>();
			KeyMargin = 4;
			CanvasSize = default(Size);
			GeometryConfig = new KeyboardGeometryConfig();
            BackgroundColor = Color.Transparent;
		}
		public Color BackgroundColor { get; set; }
		public int KeyMargin { get; set; }
		public Size CanvasSize { get; set; }
		public Point UpperLeft { get; set; }
        public KeyboardGeometryConfig GeometryConfig { get; set; }
		public List<string> Requirements { get; set; }
		
		/// <summary>
		/// Not set by the constructor, so it stays null until assigned; DrawingKeys returns this
		/// same list unfiltered.
		/// </summary>
		public List<KeyboardLayoutKey> Keys { get; set; }

		public IEnumerable<KeyboardLayoutKey> DrawingKeys
		{
			get
			{
                return Keys;
			}
		}
		public Size KeyboardDimensions { get; set; }
	}
}
