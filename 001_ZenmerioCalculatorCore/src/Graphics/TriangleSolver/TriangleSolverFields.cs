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
    /// <summary>
    /// One row pairs an edge field (the lower-case name) with its vertex field (the upper-case
    /// name, shown with a degree sign), each half the width.
    /// </summary>
    public class TriangleSolverFieldsRowElement : BorderedElement
    {
        public TriangleSolverFieldsRowElement(string vertexName)
        {
            VertexName = vertexName;
            CreateChildren();
        }
        public TriangleSolverFieldElement EdgeElement { get; set; }
        public TriangleSolverFieldElement VertexElement { get; set; }

        public string VertexName { get; set; }
        public string EdgeName { get { var res = VertexName.ToLowerInvariant(); return res; } }

        private void CreateEdgeElement()
        {
            var edgeName = EdgeName;

            var element = new TriangleSolverFieldElement(edgeName);

            EdgeElement = element;
        }
        private void CreateVertexElement()
        {
            var vertexName = VertexName;
            var element = new TriangleSolverFieldElement(vertexName);
            element.HasDegreeSign = true;
            VertexElement = element;
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            IElement edge = EdgeElement;
            IElement vertex = VertexElement;
            var res = new List<IElement> { edge, vertex };
            return res;
        }
        public void ArrangeChildren()
        {
            var arranged = Arranged;
            var height = arranged.Height;

            var children = GetDefaultChildren();
            this.ArrangeChildrenInRow(children, new float[] { 0.5f, 0.5f });
        }
        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            ArrangeChildren();
        }
        public void CreateChildren()
        {
            CreateEdgeElement();
            CreateVertexElement();
        }
    }
    public class TriangleSolverFieldsGridElement : Element
    {
        public TriangleSolverFieldsGridElement()
        {
            Rows = new Dictionary<string, TriangleSolverFieldsRowElement>();
            CreateChildren();
        }
        public Dictionary<string, TriangleSolverFieldsRowElement> Rows { get; set; }
        public TextElement AreaDisplayElement { get; set; }
        /// <summary>
        /// Upper-casing finds the row. Whether the name was already upper case decides vertex or
        /// edge, so "b" gives row B's edge. Unknown names hit a debug break and return null.
        /// </summary>
        public TriangleSolverFieldElement FieldNamed(string vertexOrEdgeName)
        {
            var rows = Rows;
            var key = vertexOrEdgeName.ToUpper();
            if (rows.ContainsKey(key))
            {
                var row = rows[key];
                var isVertexField = vertexOrEdgeName == key;
                if (isVertexField)
                    return row.VertexElement;
                return row.EdgeElement;
            }
            CommonDebug.BreakPoint(String.Empty, new InvalidOperationException());
            return null;
        }
        public void CreateRow(string vertexName)
        {
            var row = new TriangleSolverFieldsRowElement(vertexName);
            var rows = Rows;
            // Rows are keyed by the upper-case vertex name that FieldNamed looks up.
            rows[vertexName] = row;
        }

        public void CreateAreaElement()
        {
            var color = (TriangleSolverElement.ComputedValueColor);
            var font = PCLFonts.TriangleSolverAreaFont;

            var element = new TextElement(String.Empty, font, color);
            AreaDisplayElement = element;
        }
        public void CreateChildren()
        {
            CreateRow("A");
            CreateRow("B");
            CreateRow("C");
            CreateAreaElement();
        }
        public List<IElement> ChildrenList
        {
            get
            {
                var rows = Rows;
                // Three field rows and the area text, each given an equal quarter of the height in
                // Arrange.
                return new List<IElement> { rows["A"], rows["B"], rows["C"], AreaDisplayElement };
            }
        }

        public override void MeasureChildren(SizeF available)
        {
            var width = available.Width;
            var height = available.Height;
            // Each child is measured at a quarter of the height, truncated, for example 203 gives
            // 50.
            var fourth = (int)(height / 4);
            var toMeasure = new SizeF(width, fourth);
            var areaDisplay = AreaDisplayElement;
            // The area text is indented by an eighth of the width.
            var left = (int)(width * 0.125f);
            areaDisplay.Padding = new ThicknessF(left, 0, 0, 0);
            base.MeasureChildren(toMeasure);
        }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var res = ChildrenList;
            return res;
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            this.ArrangeChildrenInColumn(ChildrenList, new float[] { 1, 1, 1, 1 });
        }
    }
    public class TriangleSolverFieldElement : Element
    {
        public TriangleSolverFieldElement(string fieldName)
        {
            FieldName = fieldName;
            CreateChildren();
        }
        public ButtonElement InvisibleButton { get; set; }
        public LabeledExpressionContentElement ContentElement { get; set; }
        public bool HasDegreeSign { get; set; }
        public String FieldName { get; set; }
        public void CreateInvisibleButton()
        {
            var invisible = AttributedString.SharedInvisibleAttributedString;
            var button = new ButtonElement(invisible);
            InvisibleButton = button;
        }

        public void CreateContentElement()
        {
            var fieldName = FieldName;
            var prefixElementText = fieldName + "=";
            // Only field "a" starts with select-all set, so it is presumably the default first
            // field.
            var selectAllDefault = fieldName == "a";
            var uiState = TextExpressionUIStateFactory.CreateEmpty(selectAllDefault);
            StyleSheets.EnteredTriangleSolverField.Apply(uiState);
            var content = new LabeledExpressionContentElement(ScrollDirection.None, uiState, prefixElement: null, shrinkToFit: false)
            {
                PrefixElement = { Text = prefixElementText },
                ExpressionElement = { BackgroundColor = Color.Black }
            };
            ContentElement = content;
        }
        public void CreateChildren()
        {
            CreateContentElement();
            CreateInvisibleButton();
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var res = new List<IElement>();
            IElement contentElement = ContentElement;
            IElement invisibleButton = InvisibleButton;
            res.Add(contentElement);
            res.Add(invisibleButton);
            return res;
        }
        /// <summary>
        /// The invisible button covers the whole field to catch taps. The expression is shifted
        /// right by a quarter of the width, which leaves room for the "X=" prefix, for example 200
        /// wide gives X=50 and width 150.
        /// </summary>
        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            ILayout invisibleButton = InvisibleButton;
            var bounds = this.Bounds();
            invisibleButton.Layout(bounds);
            var content = ContentElement;
            content.MinWidth = bounds.Width;
            content.MinHeight = bounds.Height;
            var contentFrame = bounds;

            var prefixWidth = bounds.Width;
            var prefixProportion = 0.25f;
            var prefixWidth1 = (prefixWidth * prefixProportion).RoundToFloat();
            var widthDiminution = prefixWidth1;
            contentFrame.Width = contentFrame.Width - widthDiminution;
            contentFrame.X = prefixWidth1;
            content.Arrange(contentFrame);
        }

        public void UpdateExpression(TextExpressionUIState state, bool invalidate)
        {
            var content = ContentElement;
            // The degree sign is shown only on vertex fields that have content, so empty angle
            // fields show no bare sign.
            var varCouldBeDegreeSign = HasDegreeSign && !state.IsEmpty;
            var postfixText = varCouldBeDegreeSign ? "°" : String.Empty;
            var invalidation = invalidate ? InvalidationTypes.Now : InvalidationTypes.None;
            content.PrepareUpdateAll(null, state, postfixText, invalidation);
        }
    }
}
