/*
 * Base for list elements that draw themselves: subclasses supply the drawer model, drawer and
 * style sheet, and both the model getter and the text check read the subclass's model.
 */
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics
{
    public abstract class AbstractDrawerElement : ListElement, IDrawerElement
    {
        public abstract IDrawerModel GetSpecificDrawerModel();
        public IDrawerModel GetDrawerModel() => GetSpecificDrawerModel();

        public abstract IDrawer GetDrawer();

        public virtual bool IsText() => GetSpecificDrawerModel().IsText();

        public abstract void SetStyleSheet(IStyleSheet sheet);

        public abstract IStyleSheet GetStyleSheet();

        public AbstractDrawerElement(IElement parent) : base(parent) { }
        public AbstractDrawerElement(IElement parent, AbstractDrawerElement other) : base(parent, other) { }

        /// <summary>
        /// Gives the parent as a stylable, or null when the parent does not implement IStylable.
        /// </summary>
        IStylable IGetParent<IStylable>.GetParent() => GetParent() as IStylable;
    }
}
