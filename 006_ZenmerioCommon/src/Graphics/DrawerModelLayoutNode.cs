/*
 * Joins a drawer model and a layout node into one object that can both draw and take part in
 * layout. Drawing, text, style and accessibility calls go to DrawerModel, while layout state,
 * children and arrangement go to LayoutNode. Measure is the one member that uses both: it asks
 * Family to measure the drawer model for the available size, then hands that result to the layout
 * node as its available size.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public class DrawerModelLayoutNode<TDrawerModel, TLayoutNode>: IDrawerModel, ILayoutNode
        where TDrawerModel:IDrawerModel
        where TLayoutNode:ILayoutNode
    {
        public TLayoutNode LayoutNode { get; set; }
        public TDrawerModel DrawerModel { get; set; }
        /// <summary>
        /// Only Measure uses Family. The Resolve methods use the FamilyDrawer passed to them
        /// instead.
        /// </summary>
        public FamilyDrawer Family { get; set; }

        public void TranslateArranged(PointF dxy) => LayoutNode.TranslateArranged(dxy); 

        public SizeF Measured => LayoutNode.Measured; 

        public bool HasLayout => LayoutNode.HasLayout; 

        public DrawerModelLayoutNode(FamilyDrawer family, TDrawerModel drawer, TLayoutNode node)
        {
            LayoutNode = node;
            DrawerModel = drawer;
            Family = family; 
        }

        public bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
        {
            return DrawerModel.ResolveDraw(g, rect, drawer); 
        }

        public RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
        {
            return DrawerModel.ResolveGetDrawingBounds(available, drawer); 
        }

        public SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
        {
            return DrawerModel.ResolveDoUnadjustedMeasure(available, drawer); 
        }

        public IDrawerModel GetScaledDrawerModel(float scaleFactor)
        {
            return DrawerModel.GetScaledDrawerModel(scaleFactor); 
        }

        public bool IsText()
        {
            return DrawerModel.IsText(); 
        }
        public void SetStyleSheet(IStyleSheet sheet)
        {
            DrawerModel.SetStyleSheet(sheet); 
        }

        public IStyleSheet GetStyleSheet()
        {
            return DrawerModel.GetStyleSheet(); 
        }

        public IStylable GetParent()
        {
            return DrawerModel.GetParent(); 
        }

        public AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
        {
            return DrawerModel.GetAccessibilityInfo(tryHard); 
        }

        public string GetText()
        {
            return DrawerModel.GetText(); 
        }

        public IEnumerable<ILayoutNode> GetLayoutNodeChildren()
        {
            return LayoutNode.GetLayoutNodeChildren(); 
        }

        /// <summary>
        /// This is an explicit interface member, reachable only through an ILayout reference. It
        /// forwards straight to LayoutNode.Layout, so any measuring done there runs on the node
        /// itself and not through this wrapper's Family-based Measure.
        /// </summary>
        void ILayout.Layout(RectangleF available)
        {
            LayoutNode.Layout(available); 
        }

        public LinearMeasure ApplyUnadjustedWidthSettings(LinearMeasure proposedWidth) =>
            LayoutNode.ApplyUnadjustedWidthSettings(proposedWidth); 

        public LinearMeasure ApplyUnadjustedHeightSettings(LinearMeasure proposedHeight) =>
            LayoutNode.ApplyUnadjustedHeightSettings(proposedHeight); 
        public ThicknessF GetPadding() => LayoutNode.GetPadding(); 

        /// <summary>
        /// For example, if Family measures the model at 40x20 within 100x50, LayoutNode.Measure
        /// receives 40x20. A GenericLayoutNode then stores that size as its Measured value.
        /// </summary>
        public virtual void Measure(SizeF available)
        {
            // Family must be set before Measure is called, or this line throws a
            // NullReferenceException.
            var measured = Family.DoUnadjustedMeasure(available, DrawerModel);
            LayoutNode.Measure(measured); 
        }

        public bool CanMeasure() => LayoutNode.CanMeasure(); 

        public bool CanArrange() => LayoutNode.CanArrange(); 

        public void Arrange(RectangleF assigned)
        {
            LayoutNode.Arrange(assigned); 
        }

        public RectangleF GetArranged() => LayoutNode.GetArranged(); 

        public void ClearLayout(bool includingWidthAndHeightProperties = true) => LayoutNode.ClearLayout(includingWidthAndHeightProperties); 

        /// <summary>
        /// Remeasuring is decided by the drawer model, not by the layout node.
        /// </summary>
        public SizeF ResolveRemeasure(SizeF initialMeasuredSize, SizeF containerArrangingSize)
        {
            return DrawerModel.ResolveRemeasure(initialMeasuredSize, containerArrangingSize);
        }
    }
}
