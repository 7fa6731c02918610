/*
 * Shows a statistics dataset as an editable text grid inside a scroll container, with an optional
 * keyboard below it. Dataset tokens are turned into display strings column by column. The columns
 * are padded to at least 3 columns of 10 cells, and cell 0 of each column is replaced by that
 * column's title. The constructor builds the container from these strings, and UpdateAll pushes a
 * fresh set into the existing container. Layout gives the keyboard the smaller of half the
 * element's height and the keyboard's own maximum for the width, and the grid gets the rest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Calculator.Core.Graphics.Grid;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.ReferenceResources;


namespace Zenmerio.Calculator.Core.Graphics.Stats
{
    partial class DatasetElement : ElementWithOrientationDependentKeyboard
    {
        public EditableTextGridScrollContentElement GetGridContainer()
        {
            return this.ScrollContainer.ContentElement;
        }
        public int GetMinDisplayColumns() => 3;
        public int GetMinDisplayRows() => 10;

        /// <summary>
        /// Each inner list is one grid column, and index 0 of each column becomes its header cell.
        /// </summary>
        private List<List<string>> StringListsFromDataset(StatDataset dataset)
        {
            List<List<TokenExpression>> tokenLists = dataset.GetAllData();

            List<List<string>> stringLists = new List<List<string>>();

            int minColumns = this.GetMinDisplayColumns();
            int minRows = this.GetMinDisplayRows();

            foreach (List<TokenExpression> tokens in tokenLists)
            {
                List<string> strings = new List<string>();
                foreach (TokenExpression token in tokens)
                {
                    string tokenString = token.GetDisplayString();
                    strings.Add(tokenString);
                }
                // Short columns are padded with empty cells up to 10, while longer columns keep
                // every entry. Whatever ends up at index 0 is overwritten by the title below.
                while (strings.Count < minRows)
                {
                    strings.Add("");
                }

                stringLists.Add(strings);
            }

            // Adds blank columns until there are 3. For example, a one-column dataset gains two
            // columns of 10 empty cells.
            while (stringLists.Count < minColumns)
            {
                List<string> strings = new List<string>();
                for (int col = 0; col < minRows; col++)
                {
                    strings.Add("");
                }
                stringLists.Add(strings);
            }

            // Row 0 is the header: the entered column title, or the default one while none is
            // entered.
            for (int i = 0; i < stringLists.Count; i++)
            {
                // Index 0 always exists here, because every column was padded to at least 10 cells
                // above.
                stringLists[i][0] = dataset.GetColumnTitle(i);
            }

            return stringLists;
        }

        public DatasetElement(IElement parent, StatDataset dataset, DatasetContext context)
            : base(parent, context)
        {
            List<List<string>> stringLists = StringListsFromDataset(dataset);
            this.ScrollContainer = new EditableTextGridScrollContainerElement(this, stringLists, context, context);
        }

        /// <summary>
        /// Rebuilds all cell strings from the dataset and replaces the container's content. The
        /// bool is mapped to an InvalidationTime through InvalidationTimes.FromBool.
        /// </summary>
        public void UpdateAll(StatDataset dataset, bool invalidateIfChanged)
        {
            List<List<string>> stringLists = StringListsFromDataset(dataset);
            EditableTextGridScrollContainerElement container = this.ScrollContainer;
            InvalidationTime time = InvalidationTimes.FromBool(invalidateIfChanged);
            EditableTextGridScrollContainerElementAdditions.UpdateAllContent(container, stringLists, time);

        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            IElement keyboard = this.Keyboard;
            IElement grid = this.ScrollContainer;

            // The grid always comes first, and the keyboard is added only when it is not null.
            List<IElement> children = new List<IElement>() { grid };
            if (keyboard != null)
            {
                children.Add(keyboard);
            }

            return children;
        }

        public float MaxKeyboardHeightPerMe(SizeF internalSize)
        {
            // The height is truncated to an int before halving, so 301.7 becomes 301 and then
            // 150.5.
            return ((int) internalSize.Height) * 0.5f;
        }

        public float MaxKeyboardHeightPerKeyboard(SizeF internalSize)
        {
            IGetKeyboardElement keyboard = this.Keyboard;
            if (keyboard == null)
            {
                // Returning 0 makes KeyboardHeight's minimum 0, so the grid gets the full height
                // when there is no keyboard.
                return 0f;
            }
            float width = internalSize.Width;
            float keyboardHeightPerKeyboard = keyboard.MaxKeyboardHeightForWidth(width);
            return keyboardHeightPerKeyboard;
        }

        public float KeyboardHeight(SizeF internalSize)
        {
            float heightPerMe = this.MaxKeyboardHeightPerMe(internalSize);
            float heightPerKeyboard = this.MaxKeyboardHeightPerKeyboard(internalSize);
            // For example, a height of 600 with a keyboard maximum of 250 gives min(300, 250) =
            // 250, which leaves 350 for the grid.
            float height = Math.Min(heightPerMe, heightPerKeyboard);
            return height;
        }

        public float GridHeight(SizeF internalSize)
        {
            float keyboardHeight = this.KeyboardHeight(internalSize);
            return internalSize.Height - keyboardHeight;
        }

        /// <summary>
        /// The keyboard may be null: ArrangeChildrenInColumnPixels skips it and KeyboardHeight
        /// gives it no height.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            IElement grid = this.ScrollContainer;
            IElement keyboard = this.Keyboard;

            List<IElement> children = new List<IElement>() { grid, keyboard};

            // Both heights are truncated to whole pixels. With a height of 600.5 and a keyboard of
            // 250, the grid gets 350, so the fractional half pixel is not assigned.
            int heightGrid = (int)this.GridHeight(internalSize);
            int heightKeyboard = (int)this.KeyboardHeight(internalSize);

            this.ArrangeChildrenInColumnPixels(children, new int[] { heightGrid, heightKeyboard });
        }

        public override KeyboardGroup WhichKeyboard => KeyboardGroups.Stats;
    }
}
