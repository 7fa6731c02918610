using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Ask mode table screen: the table of typed inputs and their equation values above the
    /// on-screen keyboard.
    /// </summary>
    internal class AskModeTableElement : ElementWithOrientationDependentKeyboard
    {
        public AskModeTableElement(IElement parent, AskModeTableContext context)
            : base(parent, context)
        {
            this.CreateOrUpdateTable(context);
        }

        /// <summary>
        /// Row 0 is the header row; row i + 1 shows expression i.
        /// </summary>
        public IListViewModel TableContent { get; set; }

        /// <summary>
        /// Rebuilds the rows from the ask mode settings, reusing the current model.
        /// </summary>
        public void CreateOrUpdateTable(AskModeTableContext context)
        {
            var equations = this.GetExpressionStoreViaWM().YEquations;
            var validEquations = equations.Where(e => e.IsOnAndValid()).ToList();
            this.TableContent = TableListViewModelFactory.CreateOrUpdateAskModeModel(this, context.GetAskModeSettings(), equations, validEquations, context, this.TableContent);
        }

        /// <summary>
        /// Shows a new state in the expression cell of expression row index, when that row exists.
        /// </summary>
        public void UpdateRow(int index, IExpressionUIState state, InvalidationTime invalidate)
        {
            // The list shows each row inside its accessory wrapper.
            var cell = this.TableContent?.GetElement(index + 1, false);
            var row = ((cell as AccessoryWrapperElement)?.First ?? cell) as EqualSpacedRowElement;
            var expressionElement = row?.Children.FirstOrDefault() as IExpressionElement;
            expressionElement?.Update(state, invalidate);
        }

        public override string CopyText() => this.TableContent?.CopyText() ?? "";

        /// <summary>
        /// The table comes first; the keyboard is added only when present.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var children = new List<IElement>() { this.TableContent };
            IElement keyboard = this.Keyboard;
            if (keyboard != null)
            {
                children.Add(keyboard);
            }
            return children;
        }

        /// <summary>
        /// The keyboard takes the smaller of half the height and its own maximum for the width;
        /// the table takes the rest.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            IElement keyboard = this.Keyboard;
            int heightKeyboard = (int)Math.Min(((int)internalSize.Height) * 0.5f, this.Keyboard?.MaxKeyboardHeightForWidth(internalSize.Width) ?? 0f);
            int heightTable = (int)internalSize.Height - heightKeyboard;
            var children = new List<IElement>() { this.TableContent, keyboard };
            this.ArrangeChildrenInColumnPixels(children, new int[] { heightTable, heightKeyboard });
        }

        public override KeyboardGroup WhichKeyboard => KeyboardGroups.AskModeTable;
    }
}
