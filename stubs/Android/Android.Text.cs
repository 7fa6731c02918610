// Stand-in for Android.Text: input types, SpannableString with its spans, TextPaint, and StaticLayout
// breaking text into lines greedily at spaces (a word wider than the line is cut by characters), with the
// Paint's deterministic metrics.
using System;
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		Null = 0,
		ClassText = 1,
		ClassNumber = 2,
		ClassPhone = 3,
		ClassDatetime = 4,
		NumberFlagSigned = 4096,
		NumberFlagDecimal = 8192,
		TextFlagNoSuggestions = 524288,
	}

	[Flags]
	public enum SpanTypes
	{
		InclusiveExclusive = 17,
		ExclusiveExclusive = 33,
	}

	public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
	{
		readonly string _Text;
		readonly List<(Java.Lang.Object what, int start, int end)> _Spans = new List<(Java.Lang.Object, int, int)> ();

		public SpannableString (string source) { _Text = source ?? string.Empty; }

		/// <summary>
		/// The flags are ignored here: on Android they decide whether a span grows when text is
		/// inserted at its ends. A bad range throws IndexOutOfRangeException here, where Android
		/// throws IndexOutOfBoundsException.
		/// </summary>
		public void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
			if (start < 0 || end > _Text.Length || start > end)
				throw new IndexOutOfRangeException ($"setSpan ({start} ... {end}) ends beyond length {_Text.Length}");
			_Spans.Add ((what, start, end));
		}

		public IReadOnlyList<(Java.Lang.Object what, int start, int end)> Spans => _Spans;
		public int Length () => _Text.Length;
		public char CharAt (int index) => _Text [index];
		public override string ToString () => _Text;
	}

	public class TextPaint : Paint
	{
		public TextPaint () { }
		public TextPaint (Paint p) : base (p) { }
	}

	public abstract class Layout : Java.Lang.Object
	{
		public sealed class Alignment : Java.Lang.Object
		{
			Alignment (string name) { Name = name; }
			public string Name { get; }
			public static readonly Alignment AlignNormal = new Alignment ("ALIGN_NORMAL");
			public static readonly Alignment AlignCenter = new Alignment ("ALIGN_CENTER");
			public static readonly Alignment AlignOpposite = new Alignment ("ALIGN_OPPOSITE");
		}

		protected Layout (string text, TextPaint paint, int width, Alignment align, float spacingMult, float spacingAdd)
		{
			Text = text;
			Paint = paint;
			Width = width;
			Align = align;
			var metrics = paint.GetFontMetricsInt ();
			Ascent = metrics.Ascent;
			LineHeight = (int)Math.Round ((metrics.Descent - metrics.Ascent) * spacingMult + spacingAdd);
		}

		public string Text { get; }
		public TextPaint Paint { get; }
		public int Width { get; }
		public Alignment Align { get; }
		protected int Ascent { get; }
		protected int LineHeight { get; }
		protected List<string> Lines { get; } = new List<string> ();

		/// <summary>The widest line's width, lines being split at newlines only.</summary>
		public static float GetDesiredWidth (Java.Lang.ICharSequence source, TextPaint paint)
		{
			float width = 0;
			foreach (var line in source.ToString ().Split ('\n'))
				width = Math.Max (width, paint.MeasureText (line));
			return width;
		}

		public int LineCount => Lines.Count;
		public int Height => LineHeight * Lines.Count;
		public string GetLineText (int line) => Lines [line];

		/// <summary>Sets bounds to the line's box and answers its baseline.</summary>
		public int GetLineBounds (int line, Rect bounds)
		{
			int top = line * LineHeight;
			bounds?.Set (0, top, Width, top + LineHeight);
			return top - Ascent;
		}

		public void Draw (Canvas canvas)
		{
			for (int i = 0; i < Lines.Count; i++) {
				var text = Lines [i];
				float w = Paint.MeasureText (text);
				float x = Align == Alignment.AlignCenter ? (Width - w) / 2 : Align == Alignment.AlignOpposite ? Width - w : 0;
				canvas.DrawText (text, x, GetLineBounds (i, null), Paint);
			}
		}
	}

	public class StaticLayout : Layout
	{
		public StaticLayout (Java.Lang.ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
			: this (source.ToString (), paint, width, align, spacingmult, spacingadd, includepad) { }

		/// <summary>
		/// This stub ignores includepad, which on Android adds the font's extra top and bottom
		/// padding. It breaks lines only at spaces, while Android's StaticLayout also breaks at its
		/// line breaker's other break opportunities.
		/// </summary>
		public StaticLayout (string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
			: base (source ?? string.Empty, paint, width, align, spacingmult, spacingadd)
		{
			foreach (var paragraph in Text.Split ('\n'))
				BreakParagraph (paragraph);
		}

		void BreakParagraph (string paragraph)
		{
			string line = string.Empty;
			foreach (var word in paragraph.Split (' ')) {
				var candidate = line.Length == 0 ? word : line + " " + word;
				if (Paint.MeasureText (candidate) <= Width) {
					line = candidate;
					continue;
				}
				if (line.Length > 0)
					Lines.Add (line);
				line = word;
				while (line.Length > 1 && Paint.MeasureText (line) > Width) {
					int n = line.Length - 1;
					while (n > 1 && Paint.MeasureText (line.Substring (0, n)) > Width)
						n--;
					Lines.Add (line.Substring (0, n));
					line = line.Substring (n);
				}
			}
			Lines.Add (line);
		}
	}
}

namespace Android.Text.Style
{
	public class UnderlineSpan : Java.Lang.Object { }
}
