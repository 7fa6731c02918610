/*
 * Drawer model for a list of child drawer models. Drawing, measuring and bounds are each handled
 * by asking the FamilyDrawer for this model's drawer and passing the work to it. IsText and
 * GetText are derived from the children. GetLayoutNodes wraps each child in a
 * DrawerModelLayoutNode so the children can be laid out one by one.
 */
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
    public class ListDrawerModel: DrawerModel, IGetText
    {
        public List<IDrawerModel> Children { get; set; } 

        public ListDrawerModel(IStyleSheet sheet, IEnumerable<IDrawerModel> children)
        {
            Children = children.ToSafeList(); 
            SetStyleSheet(sheet); 
        }

        public override bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
        {
            var d = drawer.GetDrawer(this);
            return d.DrawImplementation(g, rect,this);
        }

        public override SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
        {
            var d = drawer.GetDrawer(this);
            return d.DoUnadjustedMeasureImplementation(available,this); 
        }

        public override RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
        {
            var d = drawer.GetDrawer(this);
            return d.GetDrawingBoundsImplementation(available,this); 

        }

        public override bool IsText()
        {
            // True if any child is text. An empty list gives false.
            return Children.Any(child => child.IsText()); 
        }

        public override string GetText()
        {
            // Null text from a child is skipped. Children "a", null and "b" give "a\nb". If no
            // child has text, the result is null, not an empty string.
            string collection = null;
            foreach (var d in Children)
            {
                var t = d.GetText();
                if (t == null)
                {
                    continue; 
                }
                if (collection == null)
                {
                    collection = t;
                }
                else
                {
                    collection += "\n" + t;
                }
            }
            return collection; 

        }
    }

    public static class ListDrawerModelAdditions
    {
        /// <summary>
        /// Builds one node per child, in the same order, each with a new childless
        /// GenericLayoutNode and all sharing the same family. Each call builds independent nodes
        /// with no layout yet.
        /// </summary>
        public static List<DrawerModelLayoutNode<IDrawerModel, GenericLayoutNode>> GetLayoutNodes(this ListDrawerModel model, FamilyDrawer family)
        {
            var layoutNodes = new List<DrawerModelLayoutNode<IDrawerModel, GenericLayoutNode>>();

            foreach (var d in model.Children)
            {
                var layoutNode = new GenericLayoutNode();
                layoutNodes.Add(new DrawerModelLayoutNode<IDrawerModel, GenericLayoutNode>(family, d, layoutNode));
            }

            return layoutNodes;
        }




    }
 

}
