/*
 * Basic ILayout that stores a measured size and an arranged rectangle, using NaN to mean that no
 * layout has been done yet. Measure takes the available size as it is, and Arrange takes the
 * assigned rectangle as it is. Layout runs Measure and then Arrange. HasLayout becomes true only
 * once both values are finite. Subclasses change the behaviour through the virtual members.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics
{
    public class GenericLayout: ILayout
    {
        private RectangleF _arranged;
        private SizeF _measured;

        /// <summary>
        /// Position of the element, relative to its parent's coordinate space.
        /// </summary>
        /// <value>The arranged.</value>
        public RectangleF Arranged
        {
            get { return _arranged; }
            set
            {
                if (value != _arranged)
                {
                    _arranged = value;
                }
            }
        }


        public void TranslateArranged(PointF dxy)
        {
            var arranged = Arranged;
            Arranged = arranged.Plus(dxy); 
        }

        /// <summary>
        /// Size of the element, in this element's own coordinate space.
        /// </summary>
        /// <value>The measured.</value>
        public virtual SizeF Measured
        {
            get { return _measured; }
            set
            {
                if (_measured != value)
                {
                    // A change to Measured is reported to CommonDebug.ObjectIsFlagged before it is
                    // stored. Assigning an equal value skips both the report and the store.
                    CommonDebug.ObjectIsFlagged(this);
                    _measured = value;
                }
            }
        }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Zenmerio.Common.Graphics.GenericLayout"/> class.
        /// </summary>
        public GenericLayout()
        {
           // Both values start as NaN, so HasMeasure and HasArrange stay false until Measure and
           // Arrange have run.
           ClearLayoutPrivate(); 
        }
        public RectangleF GetArranged()
        {
            return Arranged;
        }
        
        /// <summary>
        /// Layout this instance.
        /// This is the main layout method that does both measuring and arrangeing. 
        /// </summary>
        public virtual void Layout(RectangleF available)
        {
            // Measure gets only the size of the available rectangle. Arrange then gets the whole
            // rectangle, position included.
            Measure(available.Size);
            Arrange(available);
        }
        public virtual void Arrange(RectangleF assigned)
        {
            Arranged = assigned;
        }
        public virtual void Measure(SizeF available)
        {
            // The default takes all the space offered: 100x50 available gives Measured 100x50.
            Measured = available;
        }
        public virtual bool CanMeasure()
        {
            return true;
        }
        public virtual bool CanArrange()
        {
            return true;
        }

        /// <summary>
        /// Constructors call this non-virtual method rather than ClearLayout, so subclass overrides
        /// don't run during construction.
        /// </summary>
        private void ClearLayoutPrivate()
        {
            _measured = SizeFAdditions.NaN;
            _arranged = RectangleFAdditions.NaN;
        }

        public virtual void ClearLayout(bool includingWidthAndHeightProperties = true)
        {
            // Resets both values to NaN, whatever the flag.
            ClearLayoutPrivate(); 
        }

        public bool HasLayout
        {
            get
            {
                var measure = HasMeasure;
                var arrange = HasArrange;
                return measure && arrange; 
            }
        }
        /// <summary>
        /// Relies on IsFinite, so the NaN values left by clearing count as not yet measured or
        /// arranged.
        /// </summary>
        public bool HasMeasure => Measured.IsFinite();
        public bool HasArrange => Arranged.IsFinite(); 

        /// <summary>
        /// this() clears both values to NaN first. With copyValues set, the backing fields are then
        /// copied directly, bypassing the Measured setter and its debug report.
        /// </summary>
        public GenericLayout(GenericLayout cloneMe, bool copyValues = false):this()
        {
            if (copyValues)
            {
                _measured = cloneMe.Measured;
                _arranged = cloneMe.GetArranged();
            }
         
        }

        /// <summary>
        /// By default the proposed width is returned unchanged, the same goes for height below, and
        /// the padding is an empty ThicknessF.
        /// </summary>
        public virtual LinearMeasure ApplyUnadjustedWidthSettings(LinearMeasure proposedWidth)
        {
            return proposedWidth; 
        }

        public virtual LinearMeasure ApplyUnadjustedHeightSettings(LinearMeasure proposedHeight)
        {
            return proposedHeight; 
        }

        public virtual ThicknessF GetPadding()
        {
            return new ThicknessF(); 
        }

        #endregion
    }
}
