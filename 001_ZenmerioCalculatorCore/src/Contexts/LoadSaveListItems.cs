/*
 * Factory methods for the file-related list rows. The load and save rows push a LoadContext or
 * SaveContext built on whichever screen context the row is selected from. The email row serializes
 * the current tables into an attachment, and the folder row copies the default save path to the
 * clipboard.
 */
using System;
using System.IO;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal static class LoadSaveListItems
	{
		public static IListItem CreateLoadItem(IListItemCaching cache)
		{
			var retval =
				ListItems.Selectable("Load Calculator state",
								(IWindowScreenContext ctx) =>
								ctx.Push(new LoadContext(ctx)));
			return retval;
		}
		public static IListItem CreateSaveItem(IListItemCaching cache)
		{
			var retval =
				ListItems.Selectable("Save Calculator state",
								(IWindowScreenContext ctx) =>
								ctx.Push(new SaveContext(ctx)));
			return retval;
		}
		public static IListItem CreateEmailItem(IListItemCaching cache)
		{
			var retval =
				ListItems.Selectable("Email Calculator state",
					(IWindowScreenContext ctx) =>
					ComposeCalculatorStateEmail(ctx));
			return retval;
		}
		/// <summary>
		/// Returns null when the platform says file paths should not be shown to users, so callers
		/// must allow for a missing row. The label is computed through a callback: it reads "Path
		/// copied!" once pathContext reports the copy, and otherwise prompts with the platform's
		/// tap verb.
		/// </summary>
		public static IListItem CreateFolderListItem(IPathCopied pathContext)
		{
			IListItem retval = null;
			var os = WJOperatingSystem.Current;
			if (os.ShowingFilePathsToUsersIsKosher())
			{
				var verb = os.TapVerb(true);
				var path = FileModel.GetDefaultSaveDirectory();
				var text =
					new TextWithHint(() =>
							pathContext.PathCopied() ?
								"Path copied!" :
								$"Default path for this folder is below. {verb} to copy.",
							() =>
							path);
				// After copying, the click sets the flag and forces a major reload on the next
				// resume. It also invalidates the row's background so the changed label gets
				// redrawn.
				Action<IListItem, IPathCopied> click =
						(item, context) =>
						{
							os.SetCopyPasteBufferContents(path, context);
							context.SetPathCopied(true);
							context.ForceMajorReloadNextResume();
							item.TryInvalidateElement(InvalidationType.FrameBackgroundDraw, true);
						};
				retval =
					ListItems.Selectable(text, click);
			}
			return retval;
		}
		public static void ComposeCalculatorStateEmail(IWindowScreenContext context)
		{
			var textToBeSaved = context.GetSerializedLocalTables();
			// The attachment carries the serialized local tables under a fixed name with the
			// .graphcalc extension.
			var attachment = new TextEmailAttachment("CalculatorFromEmail.graphcalc",
													 textToBeSaved);
			WJOperatingSystem.Current.ComposeEmail(context,
												   "Graphing Calculator",
												   "",
												   new IEmailAttachment[] { attachment });
		}
		public static IListItem CreateSaveAnywhereItem(IGetWindowModel getWindow)
		{
			var retval = ListItems.Text("Save anywhere");
			return retval;
		}
	}
}
