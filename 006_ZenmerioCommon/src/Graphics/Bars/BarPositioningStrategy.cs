namespace Zenmerio.Common.Graphics.Bars;

/// <summary>
/// If IsFixed, we assume that there will always be a top or bottom bar, and the "real" content should be (V)Inset by
/// necessary space. If it's false, we do not VInset.
/// </summary>
public abstract class BarPositioningStrategy {
    private bool _Fixed { get; set; }

    protected BarPositioningStrategy(bool isFixed) {
        _Fixed = isFixed;
    }

    /// <summary>
    /// Returns the fixed flag given at construction.
    /// </summary>
    public virtual bool AlwaysKeepSpaceForBarIfItCouldExist() {
        return _Fixed;
    }
    
    public virtual bool BarCouldExist() {
        return true;
    }
    
    public virtual BarPositionType SuggestedBannerAdPosition() => BarPositionType.Bottom;
    public abstract BarPositionType SuggestedBannerAdPositionForTabBarAtScreenBottom();
}
