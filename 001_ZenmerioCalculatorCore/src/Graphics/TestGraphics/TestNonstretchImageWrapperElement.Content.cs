/*
 * Constructor and Content property of TestNonstretchImageWrapperElement: the constructor passes
 * null to the base constructor, sets a dark grey background and then calls CreateChildren.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Resources;
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public partial class TestNonstretchImageWrapperElement
    {
        public TestNonstretchImageWrapperElement() : base(null)
        {
            SetBackgroundColor(Color.FromArgb(255, 100, 100, 100));

            CreateChildren();
        }
        public IElement Content
        {
            get;
            set;
        }
    }
}
