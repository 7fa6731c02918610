/*
 * Lays out an optional image on the left and a drawer body filling the rest of the width.
 * CreateOrUpdateChildren builds both from Mode. The image is loaded from a resource path built
 * from the mode's filename, and the body drawer is created or updated from the mode's drawer
 * model, reusing the existing DrawerElement. UpdateModel rebuilds only when the new mode is not
 * equal to the current one. The image is measured first, so the body can be given the width that
 * remains.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Calculator.Core.Graphics.Purchase
{
    public partial class ProUpgradeInfoElement :
        Element
    {

        #region "Image"

        /// <summary>
        /// Null when the mode has no image.
        /// </summary>
        public ImageElement Image { get; set; }

        /// <summary>
        /// Example: a mode Filename of "A.png" gives "ProUpgrade.Images.A.png".
        /// </summary>
        public string ImagePath => "ProUpgrade.Images." + Mode.Filename;
        #endregion

        #region "Body"

        public DrawerElement DrawerElement { get; set; }

        /// <summary>
        /// Runs on construction and whenever the mode changes. The image element is rebuilt from
        /// scratch, while the body element is passed to the factory for reuse.
        /// </summary>
        public void CreateOrUpdateChildren()
        {
            // Image
            if ( Mode.HasImage() )
            {
                var imageSource = new ImageLoadSource(ImagePath, PlatformApp.Current.ResourceProvider);
                var imageElement = ImageElements.FromImageSource(this, imageSource);
                Image = imageElement;
                // The size mode is set after the element is assigned, before any measuring
                // happens.
                imageElement.SizeMode = ImageElement.ImageSizeMode.AspectRatioAndSize;
            }
            else
            {
                Image = null;
            }

            // Body
            IDrawerModel bodyModel = Mode.GetDrawerModel();
            // The current DrawerElement is passed in, which is null on the first call.
            var bodyElement = DrawerElements.CreateOrUpdate(this, bodyModel, FamilyDrawers.Default, DrawerElement);
            bodyElement.SetStyleSheet(StyleSheets.TextWithHint);
            DrawerElement = bodyElement;
        }

        #endregion

        #region "Initialization"

        public ProUpgradeInfoElement(IElement parent, ProUpgradeInfoMode mode) : base(parent)
        {
            Mode = mode;

            CreateOrUpdateChildren();
        }

        #endregion

        #region "Layout"

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            yield return Image;
            yield return DrawerElement;
        }


        /// <summary>
        /// The image is measured first, because GetImageFrame reads its measured size. With no
        /// image, the frame is empty and the body gets the full width.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            Image?.Measure(internalAvailable);
            float imageWidth = GetImageFrame(internalAvailable).Width;
            var bodyAvailable = new SizeF(internalAvailable.Width - imageWidth, internalAvailable.Height);
            DrawerElement.Measure(bodyAvailable);
        }

        /// <summary>
        /// The frame is built from the image's measured size alone. internalSize is not used.
        /// </summary>
        public RectangleF GetImageFrame(SizeF internalSize)
        {
            ImageElement imageElement = Image;
            if ( imageElement.IsNull() )
            {
                return new RectangleF();
            }
            RectangleF size = imageElement.Measured.ToRectangleF();
            return size;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            RectangleF imageFrame = GetImageFrame(internalSize);
            Image?.Arrange(imageFrame);
            // A NaN width is read as 0. Example: in a 500x200 area with an image 120 wide, the
            // body frame is (120, 0, 380, 200).
            float imageMaxX = imageFrame.Width.ResolveNaN(0.0f);

            var bodyFrame = new RectangleF(imageMaxX, 0, internalSize.Width - imageMaxX, internalSize.Height);
            DrawerElement.Arrange(bodyFrame);
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            SizeF value = FamilyMeasureStrategiesN.AskingRow.DoUnadjustedMeasureSelfAfterMeasuringChildren(this, internalAvailable);
            return value;
        }

        #endregion

        #region "Model"

        public ProUpgradeInfoMode Mode { get; set; }

        /// <summary>
        /// Equal modes cause no work, so calling this repeatedly with the same mode does not
        /// rebuild the children.
        /// </summary>
        internal void UpdateModel(ProUpgradeInfoMode model)
        {
            if ( !model.Equals(Mode) )
            {
                Mode = model;
                CreateOrUpdateChildren();
            }
        }

        #endregion

    }
}
