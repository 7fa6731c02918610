/*
 * Pairs the edge field and the vertex field for one vertex side by side inside a border. The edge
 * field uses the lowercased vertex name without a degree sign, and the vertex field uses the name
 * as given with a degree sign. Each field takes half the row's width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
    partial class TriangleSolverFieldsRowElement : BorderedElement
    {
        /// <summary>
        /// For example, "A" gives "a", which is the only name that TriangleSolverFieldElement makes
        /// editable.
        /// </summary>
        public string EdgeName => this.VertexName.ToLowerInvariant();

        private void CreateEdgeElement()
        {
            bool hasDegreeSign = false;
            string name = this.EdgeName;
            this.EdgeElement = new TriangleSolverFieldElement(this, name, withDegreeSign: hasDegreeSign);
        }

        private void CreateVertexElement()
        {
            bool hasDegreeSign = true;
            string name = this.VertexName;
            this.VertexElement = new TriangleSolverFieldElement(this, name, withDegreeSign: hasDegreeSign);

        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            IElement edge = this.EdgeElement;
            IElement vertex = this.VertexElement;

            return new List<IElement>()
            {
                    edge,
                    vertex
            };
        }

        protected override void ArrangeChildrenIfPossible()
        {
            float height = base.Arranged.Height;

            // Children come in DoGetDefaultChildren order, which puts the edge field on the left
            // and the vertex field on the right.
            IEnumerable<IElement> children = base.GetDefaultChildren();

            this.ArrangeChildrenInRow(children, new float[] { 0.5f, 0.5f });
        }

        public void CreateChildren()
        {
            CreateEdgeElement();
            CreateVertexElement();
        }

        public TriangleSolverFieldsRowElement(IElement parent, string vertexName)
            : base(parent)
        {
            // VertexName is set before CreateChildren, because both field-creation methods read
            // it.
            this.VertexName = vertexName;
            CreateChildren();
        }
    }
}
