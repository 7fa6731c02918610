/*
 * Builds the rows of the matrix section of a settings list. Each row factory binds a list item to
 * a MatrixSettings instance through getter and setter lambdas, so changing the row writes straight
 * into the settings. AllMatrixRows asks the cache for each row by a fixed string key and returns
 * the rows in display order.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;

namespace Zenmerio.Calculator.Core.SettingsUI
{
	internal static class MatrixSettingsListItems
	{
		public static IListItem SectionTitleRow ()
		{
			return SettingsListItems.SectionTitleRow ("Matrices");
		}

		public static IListItem MatricesOnMainKeyboardRow (MatrixSettings settings)
		{
			return ListItems.TextWithHint ("To enable, set Keyboard Type to Matrices", "under Keyboard");
		}

		public static IListItem MatrixRoundoffRow (MatrixSettings settings)
		{
			return ListItems.Boolean (()=>settings.MatrixRoundoff, (b)=>settings.MatrixRoundoff = b, TextWithHints.WidthShrinking ("Display <1E-12 as 0", "Combats roundoff error"));
		}

		public static IListItem VectorMultiplication (MatrixSettings settings)
		{
			// The picker works with an integer choice, so the boolean flag is converted to and
			// from an int in both directions.
			int Getter()
			{
				return settings.InterpretAdjacentRowOrColumnMatrixProductAsDotProduct.ToInt ();
			}

			void Setter(int i)
			{
				settings.InterpretAdjacentRowOrColumnMatrixProductAsDotProduct = i.ToBool ();
			}
			var matrixProduct = new TextWithHint("Matrix product");
			var dotProduct = new TextWithHint("Vector dot product", "regardless of whether they are row or column vectors");
			// The order of these entries must line up with the int that Getter returns, since
			// reordering them changes which option the stored flag selects.
			var titles = new List<IDrawerModel> { matrixProduct, dotProduct };
			var model = ListPickModels.FromDrawerModels (Getter, Setter, "Multiplication of row or column vectors", titles);
			return ListItems.KeyValue (model);
		}

		/// <summary>
		/// The string keys identify rows in the cache, so renaming a key means that row is looked
		/// up under a new key.
		/// </summary>
		public static List<IListItem> AllMatrixRows(IListItemCaching cache, MatrixSettings settings)
		{
			IListItem MakeMatrixSectionRow()
			{
				return cache.GetOrCreateListItem ("MatrixTitle", SectionTitleRow);
			}

			IListItem MakeMatricesOnMainKeyboardRow()
			{
				return cache.GetOrCreateListItem ("MatricesOnMainKeyboard", ()=>MatricesOnMainKeyboardRow(settings));
			}

			IListItem MakeRoundoffRow()
			{
				return cache.GetOrCreateListItem ("MatrixRoundoffForSanity", ()=>MatrixRoundoffRow(settings));
			}

			IListItem MakeVectorRow()
			{
				return cache.GetOrCreateListItem ("VectorMultiplication", ()=>VectorMultiplication(settings));
			}

			return new List<IListItem> { MakeMatrixSectionRow (), MakeMatricesOnMainKeyboardRow (), MakeRoundoffRow (), MakeVectorRow () };
		}
	}
}
