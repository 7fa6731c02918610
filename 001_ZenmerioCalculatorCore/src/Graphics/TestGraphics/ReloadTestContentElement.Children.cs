/*
 * Constructor and two settable text-element properties of ReloadTestContentElement: the
 * constructor passes null to the base constructor and stores the given main text and reload text
 * elements.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public abstract partial class ReloadTestContentElement
    {
        public ReloadTestContentElement(TextElement text, TextElement reload) : base(null)
        {
            MyText = text;
            ReloadText = reload;
        }
        public TextElement MyText
        {
            get;
            set;
        }
        public TextElement ReloadText
        {
            get;
            set;
        }
    }
}
