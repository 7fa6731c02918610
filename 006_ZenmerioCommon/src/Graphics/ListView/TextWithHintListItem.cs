/*
 * A list row whose model is a TextWithHint built from text, hint and scale, and which exposes that
 * model and its text.
 */
namespace Zenmerio.Common.Graphics.ListView
{
	public class TextWithHintListItem : DrawerModelListItem<TextWithHint>
    {
        public TextWithHintListItem(string text, string hint, float scale = float.NaN, AccessoryType accessory = AccessoryType.None) : base(new TextWithHint(text, hint, scale), accessory)
        {
        }

        /// <summary>
        /// Both properties are virtual and read through Model.
        /// </summary>
        public virtual TextWithHint TextWithHint => Model;

        public virtual string DisplayText => this.TextWithHint.Text;
    }
}
