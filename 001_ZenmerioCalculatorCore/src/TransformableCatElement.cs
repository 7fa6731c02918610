/*
 * Draws a grid and a cat bitmap deformed by a 2×2 or 3-column matrix. For 2-column matrices it
 * also draws real eigenvectors as labelled arrows and writes out eigenvectors that cannot be
 * drawn. DoArrange must run with a sane size before drawing, because GraphInfo is only set there,
 * and Transform, DrawGrid, DrawCat and DrawEigenvectors all read it. MathSpaceTransform keeps the
 * matrix in math units. Transform returns a converted copy whose translation column is in pixels.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphing;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Resources;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Complex = System.Numerics.Complex;

namespace Zenmerio.Calculator.Core
{
	internal partial class TransformableCatElement : WindowModelElement
	{
		/// <summary>
		/// When this holds, Draw skips both eigenvector passes.
		/// </summary>
		public bool Affine => Transform.ColumnCount == 3;

		/// <summary>
		/// The transform as entered, in math units; Transform gives it with the translation in
		/// pixels.
		/// </summary>
		public Matrix<double> MathSpaceTransform { get; set; }

		public TransformTheCatSettings Settings { get; set; }

		/// <summary>
		/// The math window over the arranged size, set in DoArrange.
		/// </summary>
		public GraphInfo GraphInfo { get; set; }

		public Matrix<double> Transform
		{
			get
			{
				// Copies the matrix so the pixel conversion never alters MathSpaceTransform. For a
				// 2×2 matrix the copy is returned unchanged.
				var newTransform = Matrix<double>.Build.DenseOfMatrix(MathSpaceTransform);
				if (newTransform.ColumnCount > 2)
				{
					var graphInfo = this.GraphInfo;
					// If ToScreenDX(1) and ToScreenDY(1) are both 50, a translation of (2, 1)
					// becomes (100, -50); the y part is negated.
					newTransform[0, 2] = newTransform[0, 2] * (graphInfo.ToScreenDX(1));
					newTransform[1, 2] = -newTransform[1, 2] * (graphInfo.ToScreenDY(1));
				}

				return newTransform;
			}
		}

		public EigenvectorShowStyle EigenvectorVisibility
		{
			get
			{
				return Settings.EigenvectorVisibility;
			}
		}



		public TransformableCatElement(IWindowModelElement parent, TransformTheCatSettings settings, Matrix<double> transform) : base(parent)
		{
			MathSpaceTransform = transform;
			this.Settings = settings;
			LoadBitmaps();
		}

		public string CatBitmapPath()
		{
			return CatBitmapPaths.FromName(GetCatName());
		}

		protected override IEnumerable<string> DoGetBitmapPaths()
		{
			// Yields a path for every name in CatNames, not only Settings.CatName.
			foreach (var catName in CatBitmapPaths.CatNames())
			{
				var root = CatBitmapPaths.RootFromName(catName);
				string path = CatBitmapPaths.FromRoot(root);
				yield return path;
			}
		}

		public override SizeF DoArrange(SizeF assigned)
		{
			var arranged = base.DoArrange(assigned);
			// On an insane size GraphInfo keeps its previous value, which is null if no sane
			// arrange has happened yet.
			if (SizeFAdditions.IsSane(arranged))
			{
				var w = arranged.Width;
				var h = arranged.Height;
				
				// For an 800×400 area with min 5: ratio 0.5, so y = 10 and x = 5. Both 800/20 and
				// 400/10 give 40 pixels per unit, so units stay square and the shorter side spans
				// ±min.
				var ratio = (double)h / w;
				double cutoff = ScreenAdditions.ScreenCM(Screen.MainScreen);
				// Uses 5 units on the shorter side when the assigned shorter side exceeds the
				// ScreenCM cutoff, otherwise 3.
				var min = assigned.MinSide() > cutoff ? 5 : 3;
				var y = min * Math.Max(1 / ratio, 1);
				var x = min * Math.Max(ratio, 1);

				GraphInfo = new GraphInfo(w, h, -y, y, -x, x);
			}

			return arranged;
		}

		public string GetCatName()
		{
			return Settings.CatName;
		}



		public override Color GetBackgroundColor()
		{
			return Color.FromArgb(255, 235, 235, 235);
		}

		private void DrawCat(GraphicsContext g)
		{
			var transform = Transform;

			var graphInfo = GraphInfo;

			var resourceProvider = this.GetResourceProvider();
			var imagePath = CatBitmapPath();
			var version = resourceProvider.SelectImageVersion(imagePath, (int)this.Arranged.Width, this);
			var versionPath = version.File;

			var bitmap = this.GetIBitmap(versionPath);

			var name = GetCatName();
			var rect = CatBitmapPaths.GetBaseMathRect(name);
			var unitRect = graphInfo.ToScreen(rect);
			var catCenter = rect.Center();

			int totalDimension = transform.ColumnCount;
			var embedRows = Matrix<double>.Build.DenseIdentity(totalDimension, 3);
			// A 2×2 transform times the 2×3 identity gives a 2×3 matrix with a zero translation
			// column, so both matrix shapes reach the bitmap call with a translation column.
			var embedded = transform * embedRows;
			var negateRow = ElementaryMatrices.MultiplyRowByScalar(2, 1, -1).Real();
			var negateColumn = ElementaryMatrices.MultiplyRowByScalar(3, 1, -1).Real();
			var negated = negateRow * embedded * negateColumn;

			var centerXPixels = graphInfo.ToScreenDX(catCenter.X);
			var centerYPixels = graphInfo.ToScreenDY(catCenter.Y);

			{
				// m aliases negated, so these edits change the matrix used on the next lines.
				var m = negated;
				// The translation is shifted by the cat centre on both sides, which conjugates the
				// map so it acts about the math origin rather than the cat's centre, about which
				// DrawBitmapWithTransform applies it.
				m[0, 2] -= centerXPixels;
				m[1, 2] -= centerYPixels;
			}

			var center = MathNetMatrixAdditions.BuildSquare(1d, 0d, centerXPixels,
				0d, 1d, centerYPixels,
				0d, 0d, 1d);
			// Right-multiplying by the centre translation adds A·c to the translation column.
			// Combined with the subtraction above, the translation becomes t + A·c − c.
			var translated = negated * center;
			g.DrawBitmapWithTransform(bitmap, unitRect, translated);

			if (Settings.ShowInitialPosition)
			{
				// Outlines the untransformed bitmap rectangle, so the start position stays visible
				// under the deformed cat.
				g.DrawRectangle(unitRect, Color.Brown, 2 * this.GetGraphSettingsViaWM().AxisStrokeWidth);
			}
		}

		public void DrawGrid(GraphicsContext g)
		{
			var graphInfo = GraphInfo;
			double xDisplayMax = graphInfo.XMax;
			double yDisplayMax = graphInfo.YMax;
			// Truncation keeps grid lines on whole units inside the window; a y range of ±10.7
			// draws lines from -10 to 10.
			int xIntMax = (int)xDisplayMax;
			int yIntMax = (int)yDisplayMax;

			GraphSettings settings = this.GetGraphSettingsViaWM();
			Color color = settings.BackgroundType.SuggestedForegroundColor();
			g.SetColor(color);
			var lineWidth = settings?.AxisStrokeWidth ?? 2f;
			for (int i = -xIntMax; i <= xIntMax; i++)
			{
				// The axis line is drawn at 2× the axis stroke and the others at 0.65×; with a
				// width of 2 that is 4 and 1.3.
				float defaultMultiplyer = i == 0 ? 2 : 0.65f;
				g.SetStrokeWidth(lineWidth * defaultMultiplyer);
				GraphInfoDrawing.DrawLineSegment(g, graphInfo, i, -yDisplayMax, i, yDisplayMax);
			}
			for (int i = -yIntMax; i <= yIntMax; i++)
			{
				float defaultMultiplyer = i == 0 ? 2 : 0.65f;
				g.SetStrokeWidth(lineWidth * defaultMultiplyer);
				GraphInfoDrawing.DrawLineSegment(g, graphInfo, -xDisplayMax, i, xDisplayMax, i);
			}
		}

		public List<Vector<Complex>> GetMathEigenvectors()
		{
			var complexTransform = this.Transform.ToComplex();
			var visibility = this.EigenvectorVisibility;
			var vectors = EigenvectorHelper.GetDisplayEigenvectors(complexTransform, visibility);
			return vectors;
		}
		public IEnumerable<EigenvectorDrawingInfo> GetEigenvectorDrawingInfo()
		{
			List<Vector<Complex>> eigenvectors = GetMathEigenvectors();
			var ev2 = new List<EigenvectorDrawingInfo>();
			foreach (var value in eigenvectors)
			{
				// Only eigenvectors whose components are all almost real get arrows; the others
				// are dropped here.
				if (value.All(x => x.IsAlmostReal()))
				{
					var point = new PointD(value[0].Real, value[1].Real);
					var mathVector = value.Real();
					// The eigenvalue is recovered by comparing MathSpaceTransform·v with v. With
					// diag(2, 3) and v = (1, 0), M·v = (2, 0), so the label shows 2 with four
					// decimals.
					var label = NumberFormatAdditions.DisplayString((MathSpaceTransform * mathVector).FindMultiple(mathVector), DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(4));
					var labelString = "λ=" + label;
					ev2.Add(new EigenvectorDrawingInfo(point, labelString, LineLabelLocations.Right));
				}
			}
			// With exactly two arrows, one label is moved to the left to separate them. The second
			// angle is lifted by 2π so that the gap is measured counter-clockwise from the first.
			// With angles 0 and π/2 the gap is below π, so the second label goes left.
			if (ev2.Count == 2)
			{
				double arg1 = ev2[0].Vector.Argument();
				double arg2 = ev2[1].Vector.Argument();
				if (arg2 < arg1)
				{
					arg2 += 2 * Math.PI;
				}
				if (arg2 - arg1 < Math.PI)
				{
					ev2[1].LabelLocation = LineLabelLocations.Left;
				}
				else
				{
					ev2[0].LabelLocation = LineLabelLocations.Left;
				}
			}
			return ev2;
		}

		public void DrawEigenvectors(GraphicsContext g)
		{
			IEnumerable<EigenvectorDrawingInfo> items = GetEigenvectorDrawingInfo();
			float strokeWidth = this.GetGraphSettingsViaWM().GraphedFunctionStrokeWidth;
			g.SetStrokeWidth(strokeWidth);
			foreach (var eigenvector in items)
			{
				var point = eigenvector.Vector;

				var graphInfo = GraphInfo;
				// The arrow tip is the smaller of one screen millimetre and 5% of the shorter
				// arranged side; a 400-pixel side caps it at 20.
				var tipSize = (float)Math.Min(ScreenAdditions.ScreenMM(Screen.MainScreen), this.Arranged.Size.MinSide() * .05f);
				
				var backgroundColor = this.GetFirstNonTransparentBackgroundColor(Color.White);

				var attributedString = new AttributedString(eigenvector.Label, CalculatorFonts.DefaultGraphLabelFont(), Color.Red);
				GraphInfoDrawing.DrawNonzeroVector(g, graphInfo, Color.Red, new PointD(0, 0), point,
					tipSize, attributedString, eigenvector.LabelLocation, backgroundColor);
			}
		}

		public void LabelNonDrawableEigenvectors(GraphicsContext g)
		{
			var showStyle = Settings.EigenvectorVisibility;

			// Uses MathSpaceTransform where the arrows use Transform. This only runs for 2-column
			// matrices, and there the two hold the same values.
			var complexTransform = MathSpaceTransform.ToComplex();
			var strings = EigenvectorHelper.GetNondrawableEigenvectorStrings(complexTransform, showStyle);

			var attributedStrings = strings.Select(str =>
				new AttributedString(str, CommonFonts.ProportionalFont(1.15f, bold: true), Color.Red)).ToList();

			g.DrawTextLines(attributedStrings, 0, 0, float.NaN);
		}

		/// <summary>
		/// Draws in layers: the grid first, the cat over it, then the eigenvector arrows and text
		/// on top.
		/// </summary>
		public override void Draw(GraphicsContext g)
		{
			DrawGrid(g);
			DrawCat(g);
			if (!Affine)
			{
				DrawEigenvectors(g);
				LabelNonDrawableEigenvectors(g);
			}
		}
	}
}
