/*
 * Shows the stored matrices as a list, each row drawing its matrix with an info button. Selecting
 * a row inserts a token for that matrix into the current expression and closes the list. The info
 * button opens the edit screen for that matrix's name. A final text row explains how to reach
 * editing, and on resume the rows reload while cached elements are kept.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using System.Drawing.Drawing2D;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
    class MatrixListContext : WindowModelListScreenContext
    {
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles("Matrices");
        }

        public ICurrentExpressionContext CurrentExpressionContext { get; private set; }

        public MatrixListContext(ICurrentExpressionContext window) : base(window)
        {
            this.CurrentExpressionContext = window;
        }

        /// <summary>
        /// The insert command runs against the expression context stored at construction, and only
        /// then is this screen popped, so the user lands back on the updated expression.
        /// </summary>
        void InsertMatrix(string name)
        {
            var ctx = CurrentExpressionContext;
            new InsertTokenCommand(CalculatorTokens.CreateMatrixToken(name)).ExecuteAndUpdate(ctx);
            this.Pop();
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var expressions = this.GetExpressionStoreViaWM().Matrices;
            var sheet = this.GetMatrixListSSViaWM();

            foreach (var expression in expressions)
            {
                ExpressionListItemElement Insert(IElement parent) => new ExpressionListItemElement(parent, this, expression, ExpressionUIStateFactories.Matrix, sheet);

                ConcreteListItem item = new ConcreteListItem(Insert);
                item.SetAccessoryType(AccessoryType.InfoButton);

                // The name is taken inside the loop, so each row's edit and select actions refer
                // to their own matrix rather than the last one enumerated.
                var name = expression.DisplayNameResolved;
                void OnEdit(MatrixListContext ctx) => ctx.Push(EditMatrixContext.New(ctx, name));
                void OnSelect(MatrixListContext ctx) => ctx.InsertMatrix(name);
                // The actions receive the context as a MatrixListContext argument instead of
                // capturing this, which is why both local functions take ctx.
                item.SetAccessoryAction<MatrixListContext>(OnEdit);
                item.SetSelectionAction<MatrixListContext>(OnSelect);
                yield return item;
            }

            // The platform's tap verb is fetched once and used twice in the help sentence.
            var platformName = WJOperatingSystem.Current.TapVerb(false);
            yield return ListItems.Text($"To edit a matrix, {platformName} the info button here, or triple {platformName} the matrix button on the calculator screen.");
        }
        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.ListViewRowsKeepCachedElements;
        }
    }
}
