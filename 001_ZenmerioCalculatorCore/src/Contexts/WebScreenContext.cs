/*
 * Shows a web page held by a WebScreenModel, which supplies the HTML and the CSS path. Titles come
 * from a getter called each time the title bar is requested. The web element receives GetHtml as a
 * delegate rather than a string.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// ScreenContext that shows a web page
    /// </summary>

    public class WebScreenContext : ActionScreenContext, IGetCSSPath
    {
        #region WebScreenModel
        public WebScreenModel Model { get; set; }
        #endregion

        #region Constructors

        public String GetCSSPath()
        {
            return this.Model.GetCSSPath();
        }

        public string GetHtml()
        {
            return this.Model.GetHtml();
        }

        public WebScreenContext(Func<IEnumerable<String>> titlesGetter, WebScreenModel model)
        {
            this.TitlesGetter = titlesGetter;
            this.Model = model;
        }

        public Func<IEnumerable<String>> TitlesGetter { get; set; }
        public IEnumerable<String> GetTitles()
        {
            return TitlesGetter();
        }
        #endregion

        #region Interface: TitleBarInfo
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            var titles = GetTitles();
            // A getter that yields null gives no title bar info.
            if (titles == null) return null;
            return TitleBarInfos.FromTitles(titles);
        }
        #endregion

        protected override IElement CreateElement()
        {
            // Passes the method group, so the element asks the model for HTML whenever it needs
            // it.
            return new Zenmerio.Calculator.Core.Graphics.Framework.WebElement(GetHtml);
        }

        #region Interface: IsWeb
        public override bool IsWeb()
        {
            return true;
        }

        #endregion

        #region Interface: resizing

        public override ResizeHandlingType GetResizeHandling(System.Drawing.SizeF oldSize, System.Drawing.SizeF newSize)
        {
            // Any size change rebuilds the page from scratch.
            return ResizeHandlingType.FromScratch;
        }
        #endregion

    }
}
