using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Model.ReferenceEditor;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Calculator.Core.Contexts {
  public class AboutReferenceContext : ActionListScreenContext {
    public ReferenceMetaModel Model { get; set; }
    public AboutReferenceContextStyle Style { get; set; }
    /// <summary>
    /// Notifications are set up here, so every instance observes reference changes from the moment
    /// it is constructed.
    /// </summary>
    public AboutReferenceContext(ReferenceMetaModel meta, AboutReferenceContextStyle style) {
      this.Model = meta;
      this.Style = style;
      this.SetupNotifications();
    }
    IListItem OptionalTwoColumnText(string text1, string text2) {      
      var result = string.IsNullOrWhiteSpace(text2) ? (IListItem)null : ListItems.TwoColumnText(text1, text2);
      return result;
    }
    /// <summary>
    /// This context is registered as the observer for both keys. Each one calls AnyThreadReload, so
    /// the rows are rebuilt whenever a reference is unzipped or its download state changes.
    /// </summary>
    public void SetupNotifications() {
      var center = WJNotificationCenter.DefaultCenter;
      center.ConditionallyAddObserver(this, NotificationKey.ReferenceUnzip,
        () => this.AnyThreadReload());
      center.ConditionallyAddObserver(this, NotificationKey.ReferenceDownloadStateChanged,
        () => this.AnyThreadReload());
    }
    public IListItem VersionListItem() { return ListItems.TwoColumnText("Version", this.Model.Version); }
    public IListItem AuthorListItem() { return OptionalTwoColumnText("Author", this.Model.Author); }
    public IListItem CopyrightListItem() { return OptionalTwoColumnText("Copyright", Model.Copyright); }
    public IListItem AuthorEmailListItem() { return OptionalTwoColumnText("Author email", Model.AuthorEmail); }
    public IListItem DescriptionListItem() {
      var result = ListItems.Text(Model.DescriptionForStore); return result;
    }
    /// <summary>
    /// Selecting the row starts a download for the model, then reloads. The reload makes
    /// DownloadListItem read AvailableDownload again and replace this row.
    /// </summary>
    public IListItem TappableDownloadListItem(string text) {
      var result = ListItems.Text(text);
      result.SetSelectionAction((AboutReferenceContext context) => {
        MathrefDownloadModel.DownloadFromAzure(context.Model);
        this.Reload();
      });
      return result;
    }
    /// <summary>
    /// Maps AvailableDownload to a row. Requested and Unknown give plain text. AlreadyHave and
    /// NoneAvailable both show "Up to date". The two update values and the two new-download values
    /// give tappable rows whose text starts with the platform's tap verb. Any other value gives
    /// null, which GetRowsForModel removes.
    /// </summary>
    public IListItem DownloadListItem() {
      var availableDownload = Model.AvailableDownload;
      var tapString = WJOperatingSystem.Current.TapVerb(true);
      IListItem result;
      switch (availableDownload) {
        case ReferenceDownloadType.Requested: result = ListItems.Text("Download requested"); break;
        case ReferenceDownloadType.Unknown: result = ListItems.Text("App is confused about what download is available. Please report."); break;
        case ReferenceDownloadType.AlreadyHave:
        case ReferenceDownloadType.NoneAvailable: result = ListItems.Text("Up to date"); break;
        case ReferenceDownloadType.Update:
        case ReferenceDownloadType.UpdateAvailable: result = TappableDownloadListItem(tapString + " to update"); break;
        case ReferenceDownloadType.New:
        case ReferenceDownloadType.InitialAvailable: result = TappableDownloadListItem(tapString + " to download"); break;
        default: result = null; break;
      }
      return result;
    }
    /// <summary>
    /// Candidates come in preference order: Library style offers "About &lt;title&gt;" before the
    /// bare title, while other styles offer only the bare title.
    /// </summary>
    public IEnumerable<string> PossibleTitles() {
      var title = this.Model.Title;
      if (this.Style == AboutReferenceContextStyle.Library) { yield return "About " + title; }
      yield return title;
    }
    public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
      var titles = this.PossibleTitles();
      return TitleBarInfos.FromTitles(titles);      
    }
    public IEnumerable<IListItem> GetRowsForModelIncludingNulls() {
      yield return DescriptionListItem();
      yield return AuthorListItem();
      if (Style == AboutReferenceContextStyle.Library) {
        yield return AuthorEmailListItem();
        yield return CopyrightListItem();
      }
      yield return VersionListItem();
      yield return DownloadListItem();
    }
    public override IEnumerable<IListItem> GetRowsForModel() { return GetRowsForModelIncludingNulls().Where(item => item != null); }
  }
}
