/*
 * Describes the bars shown on a screen: title bar contents with left and right button titles, an
 * editable variant backed by an IEditableTitle, and metadata naming the factories for the top and
 * bottom bar models and the bottom bar element. EqualsTitleBarInfo compares two infos by value,
 * and the extension helpers turn metadata into bar models and elements.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
	public class EditableTitleBarInfo : TitleBarInfo, IEditableTitleBarInfo
	{
		IEditableTitle _InnerTitleSource { get; set; }

		/// <summary>
		/// PossibleTitles is set from the display title at construction, while GetDisplayTitle asks
		/// the source each time, so the two can differ after UserSetTitle.
		/// </summary>
		public EditableTitleBarInfo(IEditableTitle titleSource, string editButtonTitle, string leftButtonTitle) : base(titleSource.GetDisplayTitle(), editButtonTitle, leftButtonTitle)
		{
			this._InnerTitleSource = titleSource;
		}

		#region IEditableTitle implementation

		public void UserSetTitle(string title)
		{
			_InnerTitleSource.UserSetTitle(title);
		}

		public string GetDisplayTitle()
		{
			return _InnerTitleSource.GetDisplayTitle();
		}

		public string GetModelTitle()
		{
			return _InnerTitleSource.GetModelTitle();
		}

		/// <summary>
		/// Reads PossibleTitles, which starts as the display title from construction, not the
		/// source's current title.
		/// </summary>
		public string GetDefaultTitle()
		{
			return PossibleTitles.SafeFirstOrDefault();
		}

		#endregion
	}

	public class ScreenElementMetadata
	{
		public Graphics.Bars.BarModelFactory TopBarType { get; set; }
		public Graphics.Bars.BarModelFactory BottomBarType { get; set; }

		public Graphics.Bars.BarElementFactory BottomBarElementFactory { get; set; }

		public ScreenElementMetadata(Graphics.Bars.BarModelFactory topBarType, Graphics.Bars.BarModelFactory bottomBarType = null)
		{
			this.TopBarType = topBarType;
			// BottomBarElementFactory is left null here, so the bottom bar element helpers return
			// null until it is set.
			this.BottomBarType = bottomBarType ?? Graphics.Bars.BarModelFactories.None;
		}

		/// <summary>
		/// A title bar on top and none below, for platforms that give no metadata of their own.
		/// </summary>
		public static ScreenElementMetadata DefaultTest => new ScreenElementMetadata(Graphics.Bars.BarModelFactories.Title);
	}

	public class TitleBarInfo : IBarModel, ITitleBarInfo
	{
		public IEnumerable<string> PossibleTitles { get; set; }

		public string RightButtonTitle { get; set; }

		public string LeftButtonTitle { get; set; }

		public TitleBarInfo(IEnumerable<string> possibleTitles, string editButtonTitle = null, string leftButtonTitle = null)
		{
			this.PossibleTitles = possibleTitles;
			// The editButtonTitle argument becomes the right button's title.
			RightButtonTitle = editButtonTitle;
		    LeftButtonTitle = leftButtonTitle;
		}

		public TitleBarInfo(string title, string editButtonTitle = null, string leftButtonTitle = null) : this(new List<string> { title }, editButtonTitle, leftButtonTitle)
		{
		}

		/// <summary>
		/// Two infos are equal only when both title sequences have the same length and the same
		/// strings in the same order, compared by ordinal ==, and both button titles match. The
		/// otherInfo argument and both PossibleTitles must be non-null.
		/// </summary>
		public bool EqualsTitleBarInfo(TitleBarInfo otherInfo)
		{
			IEnumerable<string> titles1 = PossibleTitles;
			IEnumerable<string> titles2 = otherInfo.PossibleTitles;
			const bool BadResult = false, GoodResult = true;
			bool r = GoodResult;

			using (var i1 = titles1.GetEnumerator())
			using (var i2 = titles2.GetEnumerator())
			{
				for (; ;)
				{
					bool moveNext1 = i1.MoveNext();
					bool moveNext2 = i2.MoveNext();
					if (!moveNext1 && !moveNext2)
					{
						break;
					}
					// Example: comparing ["A","B"] with ["A"], only the first enumerator advances
					// on the second step, so the result is false.
					if (moveNext1 != moveNext2)
					{
						r = BadResult;

						break;
					}
					var val1 = i1.Current;
					var val2 = i2.Current;
					if (val1 != val2)
					{
						r = BadResult;

						break;
					}
				}
			}

			// Button titles are checked even after a title mismatch; once the result is false it
			// stays false.
			if (RightButtonTitle != otherInfo.RightButtonTitle)
			{
				r = BadResult;
			}

            if (LeftButtonTitle != otherInfo.LeftButtonTitle)
            {
                r = BadResult;
            }

			return r;
		}
	}

	public static class ScreenElementMetadataAdditions
	{
		public static IBarModel GetBottomBarModel(this ScreenElementMetadata meta, IScreenContext screenContext)
		{
			var modelFact = meta.BottomBarType;
			return modelFact.CreateBarModel(screenContext);
		}

		public static Graphics.IBarElement CreateBottomBarElement(this ScreenElementMetadata meta, Graphics.IElement parent, IScreenContext screenContext)
		{
			// The bottom bar model is created even when there is no element factory to use it.
			var barModel = meta.GetBottomBarModel(screenContext);
			return meta.BottomBarElementFactory?.CreateBarElement(parent, barModel, screenContext);
		}

		public static Graphics.IBarElement GetOrCreateBottomBarElement(this ScreenElementMetadata meta, Graphics.IElement parent, IScreenContext screenContext, Graphics.IBarElement recycleMe)
		{
			var barModel = meta.GetBottomBarModel(screenContext);
			return meta.BottomBarElementFactory?.CreateOrUpdateBarElement(parent, barModel, recycleMe, screenContext);
		}

		public static IBarModel GetTopBarModel(this ScreenElementMetadata meta, IScreenContext screenContext)
		{
			var modelFact = meta.TopBarType;
			return modelFact.CreateBarModel(screenContext);
		}
	}

	public static class TitleBarInfoAdditions
	{
		public static string FirstTitle(this TitleBarInfo info, bool nullOK)
		{
			// A null info or PossibleTitles gives null, or the empty string when nullOK is false.
			string res = info?.PossibleTitles?.FirstOrDefault();
			if (!nullOK)
			{
				res = res ?? "";
			}
			return res;
		}
	}
}
