/*
 * Couples a drawer model with a FamilyDrawer so the pair can be measured as one IMeasure; Measure
 * asks the model to resolve an unadjusted size through the drawer and caches it in Measured.
 */
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
    public class DrawerModelPair : IMeasure
    {
        public IDrawerModel Model { get; set; }

        public FamilyDrawer Drawer { get; set; }

        public SizeF Measured { get; set; }

        public DrawerModelPair(IDrawerModel model, FamilyDrawer drawer)
        {
            Model = model;
            Drawer = drawer;
        }


        public void Measure(System.Drawing.SizeF available)
        {
            Measured = Model.ResolveDoUnadjustedMeasure( available, this.Drawer);
        }

        public bool CanMeasure()
        {
            return true;
        }
    }
}
