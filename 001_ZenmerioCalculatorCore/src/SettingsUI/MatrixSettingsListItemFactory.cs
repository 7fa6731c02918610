/*
 * Builds the "Matrices" section of the settings list: a title row and two on/off rows bound to a
 * MatrixSettings instance. Toggles write straight to the settings object. Turning matrices on for
 * the main keyboard also posts a MatrixButtonAdded notification carrying the settings.
 * AllMatrixRows gets each row from a caller-supplied cache under fixed string keys and returns
 * them in display order.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Matrix;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.SettingsUI
{
	internal static class MatrixSettingsListItemFactory
	{
		public static IListItem SectionTitleRow()
		{
			var returnValue = SettingsListItemFactory.SectionTitleRow("Matrices");
			return returnValue;
		}

		public static IListItem MatricesOnMainKeyboardRow(MatrixSettings settings)
		{
			// The notification is posted after the setting is stored, and only when it is switched
			// on; switching it off posts nothing.
			var allowSettingsChange =
				new BooleanSettingsListItem
				( 
					getter: () => settings.MatricesOnMainKeyboard
					, setter: (s) =>
						{
							settings.MatricesOnMainKeyboard = s;
							if (s) {
								NotificationCenter.DefaultCenter.Post(NotificationKey.MatrixButtonAdded, settings);
							}
						}
					, text: "Matrices on main keyboard"
				);
			return allowSettingsChange;
		}

		public static IListItem MatrixRoundoffRow(MatrixSettings settings)
		{
			var matrixRoundoffRow =
				new BooleanSettingsListItem
					(
						getter: () => settings.MatrixRoundoff,
						setter: (Boolean b) => {
							settings.MatrixRoundoff = b;
						},
						text: "Matrix Roundoff"
					);
			return matrixRoundoffRow;
		}

		/// <summary>
		/// The lambdas capture settings and are passed to the cache with keys "MatrixTitle",
		/// "MatricesOnMainKeyboard" and "MatrixRoundoffForSanity". The list order is title,
		/// keyboard toggle, then roundoff toggle.
		/// </summary>
		public static List<IListItem> AllMatrixRows(IListItemCaching cache, MatrixSettings settings)
		{
			IListItem matrixTitleRow = cache.GetOrCreateListItem("MatrixTitle", SectionTitleRow);
			IListItem matricesOnMainKeyboard = cache.GetOrCreateListItem("MatricesOnMainKeyboard", () => MatricesOnMainKeyboardRow(settings));
			IListItem matrixRoundoff = cache.GetOrCreateListItem("MatrixRoundoffForSanity", () => MatrixRoundoffRow(settings));
			
			var returnList = new List<IListItem> {
				matrixTitleRow
				, matricesOnMainKeyboard
				, matrixRoundoff
			};
			return returnList;
		}


	}
}
