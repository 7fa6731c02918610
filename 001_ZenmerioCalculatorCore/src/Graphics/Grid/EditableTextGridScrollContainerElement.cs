/*
 * Scroll container, scrollable in both directions, that builds one
 * EditableTextGridScrollContentElement from the string columns, tap context and keyboard context
 * and installs it as its content. The container holds no other state; editing, measuring and
 * arranging happen in the content element.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Grid;
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Commands;
using System.Drawing;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    //container
    internal class EditableTextGridScrollContainerElement : ScrollElement<EditableTextGridScrollContentElement>
    {
        public EditableTextGridScrollContainerElement(
            IElement parent, 
            List<List<string>> textColumns,
            ITappableGrid context,
            IExternalKeyboard systemKeypressContext)
            : base(parent, ScrollDirection.Both)
        {
            // The content is created with this container as its parent before it is assigned.
            EditableTextGridScrollContentElement content = new EditableTextGridScrollContentElement(this, textColumns, context, systemKeypressContext);
            this.ContentElement = content;
        }
    }
}
