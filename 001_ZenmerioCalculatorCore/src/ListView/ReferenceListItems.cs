/*
 * Builds the rows of a reference browser. ReferenceRow does no loading until a row is chosen. Then
 * GetContextSource first works out, asynchronously, what the row leads to, and MakeChild turns
 * that source into the screen to push, choosing by its type. Downloaded entries use the same
 * two-step push: they load the downloaded subject first and then build its context. The About row
 * opens the library-style about page of a reference.
 */
using System;
using System.Text;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Model.Export;
using Zenmerio.Common.Navigation;
using System.Threading.Tasks;
using Zenmerio.Model.ReferenceEditor;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Calculator.Core.ListView
{
    public static class ReferenceListItems
    {
        
        /// <summary>
        /// Resolves what a reference row opens. A linked or purchase row looks for a downloaded
        /// reference by name and falls back to the upgrade offer. Other rows load JSON from the row id, and load
        /// the ".html" file when that text is empty or whitespace.
        /// </summary>
        private static async Task<IContextSource> GetContextSource(string rowText, string directory, ReferenceContext context, ExportSubjectRowModel child)
        {
            string rowId = child.Id;
            string htmlPath = context.PathCombiner(directory, rowId);

            IContextSource source = null;
            if (child.RowAction == SubjectAction.Linked || child.RowAction == SubjectAction.Purchase)
            {
                string text = child.Text;
                // Blocks until the uncompressed references have loaded, so KnownMetas is read only
                // after that load.
                ReferenceModel.UncompressedLoaded.Wait();
                var metas = ReferenceModel.KnownMetas;
                foreach (var aMeta in metas)
                {
                    // The row text is matched against each known reference's uncompressed name.
                    // The first match whose downloaded subject loads wins, and text with no
                    // loadable download falls through to the upgrade offer.
                    if (aMeta.UncompressedName == text)
                    {
                        var subject = await ExportSubjectModels.Downloaded(aMeta);
                        if (subject != null)
                        {
                            source = new DownloadedReferenceContextSource(aMeta, subject);
                            break;
                        }
                    }
                }
                if (source == null)
                {
                    source = CalculatorPurchaseModels.ReferenceUpgradeForName(text);
                }
                
            }
            else
            {
                var str = await context.GetString(htmlPath);
                string htmlString = null;
                if (string.IsNullOrWhiteSpace(str))
                {
                    var webPath = context.PathCombiner(directory, rowId + ".html");
                    htmlString = await context.GetString(webPath);
                    source = new WebScreenContextSource(htmlString);
                }
                else
                {
                    source = new ReferenceContextSource(str);
                }
            }            
            return source;
        }

        /// <summary>
        /// Maps each known source type to its screen: HTML to a child web screen, JSON to a
        /// descendant reference screen, a purchase model to a purchase screen, and a downloaded
        /// source to a downloaded reference screen. Any other source, null included, yields null.
        /// </summary>
        private static IScreenContext MakeChild(ReferenceContext parent, IContextSource source, ExportSubjectRowModel child)
        {
            var meta = parent.MetaModel;
            string rowText = child.Text;
            string rowId = child.Id;
            string directory = meta.UncompressedDirectoryPath;
            IScreenContext rv = null;
            if (source is WebScreenContextSource)
            {
                string htmlString = (source as WebScreenContextSource).Html;
                rv = Zenmerio.Calculator.Core.Contexts.WebScreenContexts.ChildWebScreenContext(parent, meta, rowText, rowId, htmlString);
            }
            else if (source is ReferenceContextSource)
            {
                string str = (source as ReferenceContextSource).Json;
                rv = Zenmerio.Calculator.Core.Contexts.ReferenceContexts.Descendant(rowText, rowId, parent, str);
            }
            else if (source is ReferencePurchaseModel)
            {
                rv = new PurchaseScreenContext(source as ReferencePurchaseModel);
            }
            else if (source is DownloadedReferenceContextSource)
            {
                var downloaded = source as DownloadedReferenceContextSource;
                rv = Zenmerio.Calculator.Core.Contexts.ReferenceContexts.Downloaded(parent, downloaded);
            }

            return rv;
        }

        internal static TextWithHintListItem ReferenceRow(ReferenceContext context, ExportSubjectRowModel child)
        {
            var meta = context.MetaModel;
            string rowText = child.Text;
            string rowId = child.Id;
            string directory = meta.UncompressedDirectoryPath;
            
            var item = new TextWithHintListItem(rowText, null, accessory: AccessoryType.Submenu);
            // Both closures capture this row's child model and directory, so the file lookup and
            // the building of the screen happen only when the row is selected, not while the list
            // is built.
            Func<Task<IContextSource>> promiseSource = async () => await GetContextSource(rowText, directory, context, child);
            Func<ReferenceContext, IContextSource, IScreenContext> childContext = (ctx, strs) => MakeChild(ctx, strs, child);

            var action = ContextActions.PreppedPush(
                promiseSource,
                childContext);

            item.SetSelectionAction(action);
            return item;
        }
		/// <summary>
		/// Opens the about page in library style; ReferenceItems appends this row under a
		/// downloaded reference's own rows.
		/// </summary>
		public static IListItem AboutReferenceListItem(ReferenceMetaModel meta)
		{
			return ListItems.PushContext("About", () => new AboutReferenceContext(meta, AboutReferenceContextStyle.Library));
		}
        /// <summary>
        /// Shows the reference title as plain text with a submenu accessory. Selecting it first
        /// loads the downloaded subject for the meta model, then builds a downloaded reference
        /// context from the window and that subject. The ReferenceContext argument passed to the
        /// builder is ignored.
        /// </summary>
        public static IListItem DownloadedReferenceListEntry (IGetWindowModel window, ReferenceMetaModel meta)
        {
            Func<ReferenceContext, ExportSubjectModel, ReferenceContext> childContext = (_, subject) =>
            {
                return Zenmerio.Calculator.Core.Contexts.ReferenceContexts.Downloaded(window, meta, subject);
            };

            Func<Task<ExportSubjectModel>> subjectPromise = () => ExportSubjectModels.Downloaded(meta);
            var name = meta.UncompressedName;
            

            var action = ContextActions.PreppedPush<ReferenceContext, ExportSubjectModel>(subjectPromise, childContext);
            var rv = ListItems.Text(meta.Title);
            rv.SetSelectionAction(action);
            rv.SetAccessoryType(AccessoryType.Submenu);
            return rv;
        }
    }
}
