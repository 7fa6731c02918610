/*
 * A recurrence relation context, built by New through the protected constructor and the base
 * Initialize. Its title bar offers two titles and an Options button. Jumping to a field by index
 * and creating its element both throw BreakingException. Moving by a relative delta goes straight
 * to the base class.
 */
using System;
using System.Collections.Generic;

using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Graphics.Matrix;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Contexts
{
    class RecurrenceRelationContext : ExpressionListOwningContext
    {
        public override void ChangeActiveFieldTo(Int32 index, Boolean really, Boolean updateUI)
        {
            // Throws on every call, whatever the arguments.
            throw new BreakingException();
        }

        public override bool ChangeActiveFieldBy(int delta, bool really, bool update)
        {
            return base.ChangeActiveFieldBy(delta, really, update);
        }

        public static RecurrenceRelationContext New(IGetWindowModel getStore)
        {
            var ans = new RecurrenceRelationContext(getStore);
            ans.Initialize();
            return ans;
        }

        protected RecurrenceRelationContext(IGetWindowModel getStore) : base(getStore)
        {

        }

        public override TitleBarInfo GetTitleBarInfo(Boolean tryHard)
        {
            // Titles are given longest first, and "Options" is the button label.
            return TitleBarInfos.WithButtons(new List<String> { "Recurrence Relation", "Recurrence"}, "Options", null);
        }

        protected override IElement CreateElement()
        {
            // Throws, so nothing that needs the element can run for this context.
            throw new BreakingException();
        }
    }
}
