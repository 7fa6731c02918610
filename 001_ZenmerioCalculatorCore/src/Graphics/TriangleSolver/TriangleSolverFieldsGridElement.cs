/*
 * Stacks three rows for vertices A, B and C and an area text element in one column, each a quarter
 * of the height. Rows are stored in a dictionary keyed by the uppercase vertex name. FieldNamed
 * maps an uppercase name to a row's vertex field and any other casing to its edge field. All
 * children are created once in the constructor.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.ReferenceResources;


namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
    partial class TriangleSolverFieldsGridElement : Element
    {

        public TriangleSolverFieldsGridElement(IElement parent)
            : base(parent)
        {
            this.Rows = new Dictionary<string, TriangleSolverFieldsRowElement>();
            CreateChildren();
        }

        /// <summary>
        /// For example, "b" upper-cases to the key "B" and differs from the input, so it returns
        /// the edge field, while "B" returns the vertex field. An unknown name hits a debug
        /// breakpoint and returns null.
        /// </summary>
        public TriangleSolverFieldElement FieldNamed(string vertexOrEdgeName)
        {
            TriangleSolverFieldElement field = null;
            string fieldNamed = vertexOrEdgeName.ToUpper();

            if (this.Rows.ContainsKey(fieldNamed))
            {
                TriangleSolverFieldsRowElement row = this.Rows[fieldNamed];
                if (vertexOrEdgeName == fieldNamed)
                {
                    field = row.VertexElement;
                }
                else
                {
                    field = row.EdgeElement;
                }
            }
            else
            {
                CommonDebug.BreakPoint("", new System.InvalidOperationException());
            }

            return field;
        }

        public void CreateRow(string vertexName)
        {
            TriangleSolverFieldsRowElement row = new TriangleSolverFieldsRowElement(this, vertexName); 
            // The indexer assignment replaces an existing row with the same name instead of
            // throwing.
            this.Rows[vertexName] = row;
        }

        public void CreateAreaElement()
        {
            Color color = TriangleSolverColors.ComputedValueColor;
            CommonFont font = CalculatorFonts.TriangleSolverAreaFont();
            this.AreaDisplayElement = new TextElement(this, "", font, color);
        }

        public void CreateChildren()
        {
            this.CreateRow("A");
            this.CreateRow("B");
            this.CreateRow("C");
            this.CreateAreaElement();
        }

        /// <summary>
        /// A new list is built on each access, and it needs all three rows to exist, which the
        /// constructor ensures.
        /// </summary>
        public List<IElement> ChildrenList => new List<IElement>()
        {
            this.Rows["A"],
            this.Rows["B"],
            this.Rows["C"],
            this.AreaDisplayElement
        };

        public override void MeasureChildren(SizeF available)
        {
            float width = available.Width;
            // Each child gets a quarter of the height, truncated, so a height of 250 gives 62. The
            // area text is indented by an eighth of the width, so a width of 320 gives a 40-pixel
            // indent.
            float height = (int) (available.Height / 4.0f);
            SizeF size = new SizeF(width, height);
            this.AreaDisplayElement.SetPadding(new ThicknessF((float)(int)(width * 0.125f), 0f, 0f, 0f));
            base.MeasureChildren(size);
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            return this.ChildrenList;
        }

        protected override void ArrangeChildrenIfPossible()
        {
            // Equal weights give the three rows and the area line the same share of the height.
            this.ArrangeChildrenInColumn(this.ChildrenList, new float[] { 1.0f, 1.0f, 1.0f, 1.0f});
        }
    }
}
