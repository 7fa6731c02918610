/*
 * A drawer element that counts its layout, arrange, measure and clear-layout calls and shows those
 * counts as its own list-item text. It is used to check how many layout passes run.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
public class CountingElement : DrawerElement, IReset
{
    public CountingElement(IElement parent) : base(parent, new TextElementModel("You should never see this"), FamilyDrawers.Default)
    {
    }

    public int LayoutCount { get; set; }
    public int ArrangeCount { get; set; }
    public int MeasureCount { get; set; }
    public int ClearCount { get; set; }

    /// <summary>
    /// ClearLayout runs before the counters are zeroed, so the clear it may count is wiped as well.
    /// </summary>
    public void Reset()
    {
        ClearLayout();
        LayoutCount=0;
        ArrangeCount=0;
        MeasureCount=0;
        ClearCount=0;

    }

    public override void Layout(RectangleF available)
    {
        // Counted after the base layout finishes, so nested calls made during base.Layout are
        // counted first.
        base.Layout(available);
        LayoutCount++;
    }

    public override SizeF DoArrange(SizeF assigned)
    {
        ArrangeCount++;
        return base.DoArrange(assigned);
    }

    public override SizeF DoMeasure(SizeF available)
    {
        this.MeasureCount++;
        // Skips base measuring: the width is whatever is offered and the height is one centimetre
        // of the main screen.
        return new SizeF(available.Width,Screen.MainScreen.ScreenCM(1));
    }

    public override void Invalidate(InvalidationType type = InvalidationType.FrameBackgroundDraw)
    {
        base.Invalidate(type);
    }

    public override void ClearLayout(bool includingWidthAndHeightProperties = true)
    {
        // Counts only clears that had a layout to discard.
        if (HasLayout)
        {
            ClearCount++;
        }
        base.ClearLayout(includingWidthAndHeightProperties);
    }

    public override string ToString()
    {
        var name = this.NameForObject();
        return $"{name}Layout:{LayoutCount} Arrange:{ArrangeCount} Measure:{MeasureCount} Clear:{ClearCount}";
    }

    public override IDrawerModel GetSpecificDrawerModel()
    {
        // The drawn text is built from ToString at the time the model is requested, so it shows
        // the counts at that moment.
        var result = new TextElementModel(ToString());
        result.SetStyleSheet(StyleSheets.ListItem);
        return result;
    }
}
}
