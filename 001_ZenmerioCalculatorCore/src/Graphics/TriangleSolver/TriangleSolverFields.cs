/*
 * Declares the members that hold the triangle solver's field grid together. The grid keeps rows
 * keyed by string along with an area text element. Each row pairs an edge field with a vertex
 * field under a vertex name. Each field keeps separate prefix, content and suffix UI states, plus
 * an invisible button and its content element.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
    partial class TriangleSolverFieldsRowElement
    {
        public TriangleSolverFieldElement EdgeElement { get; set; }
        public TriangleSolverFieldElement VertexElement { get; set; }

        public string VertexName { get; set; }
    }
    partial class TriangleSolverFieldsGridElement
    {
        public Dictionary<string, TriangleSolverFieldsRowElement> Rows { get; set; }
        public TextElement AreaDisplayElement { get; set; }
    }
    partial class TriangleSolverFieldElement
    {
        TextExpressionUIState _PrefixState;
        TextExpressionUIState _SuffixState;
        TextExpressionUIState _ContentState;
        public ButtonElement InvisibleButton { get; set; }
        public DummyTreeOwningExpressionContentElement ContentElement { get; set; }
        public bool HasDegreeSign { get; set; }
        public String FieldName { get; set; }
    }
}
