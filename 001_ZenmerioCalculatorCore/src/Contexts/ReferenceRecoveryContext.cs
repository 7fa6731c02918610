/*
 * Lists each package in ReferenceModel.DeletedMetas under its uncompressed name. Tapping one
 * restores it through ReferenceModel and pops back to the previous screen. With no deleted
 * packages the list is empty, though the root reference screen offers this screen only while some
 * exist.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class ReferenceRecoveryContext : ActionListScreenContext
	{
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new List<string>() { "Recover reference", "Recover" });
		}

		private IListItem GetRecoveryListItem(Model.ReferenceEditor.ReferenceMetaModel meta)
		{
			return ListItems.Selectable<ReferenceRecoveryContext>(meta.UncompressedName, context =>
			{
				ReferenceModel.UndeleteDatabaseWithMeta(meta);
				context.Pop();
			});
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			var deletedMetas = ReferenceModel.DeletedMetas;
			foreach (var meta in deletedMetas)
			{
				yield return GetRecoveryListItem(meta);
			}
		}
	}
}
