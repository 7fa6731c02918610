/*
 * Defines the rows of a function list. The base entry carries display text, a hint and an untyped
 * Info object, and reports itself as a leaf tree description. A generic subclass adds a detail
 * that comes from a delegate taking a window model; the delegate either returns a fixed value or
 * computes the detail on each request. Function rows hold their token text as a fixed string
 * detail, take an info accessory from Info, and pop to a bookmark when selected if that text has
 * content. Sublist rows hold a FunctionList and, when selected, push a new FunctionListContext
 * that computes the sublist on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Notifications;

using static Zenmerio.Common.StringAdditions;

namespace Zenmerio.Calculator.Core
{
    abstract class FunctionListEntry : TextWithHintListItem, ITreeDescription
    {
        /// <summary>
        /// Expected to be a String, a DictionaryAttribute or null; the function row picks both its
        /// accessory type and its accessory action from the runtime type of this value.
        /// </summary>
        public Object Info { get; set; }

        protected FunctionListEntry(String text, String hint, Object info) : base(text, hint)
        {
            Info = info;
        }

        public virtual String ToShortString()
        {
            return this.TextWithHint.ToString();
        }

        public virtual IEnumerable<Object> GetTreeDescriptionChildren()
        {
            return Enumerable.Empty<object>();
        }

        public bool RequiresMainThreadForTreeDescription()
        {
            return false;
        }
    }

    abstract class FunctionListEntry<TDetail>: FunctionListEntry
    {
        /// <summary>
        /// Wraps the fixed detail in a delegate that ignores its argument, so GetDetail returns the
        /// same value for any window, including null.
        /// </summary>
        public FunctionListEntry(String text, String hint, Object info, TDetail detail) : base(text, hint, info)
        {
            _DetailGetter = (w) => detail;
        }
        public FunctionListEntry(String text, String hint, Object info, Func<IGetWindowModel, TDetail> detailGetter) : base(text, hint, info)
        {
            _DetailGetter = detailGetter;
        }

        protected virtual Func<IGetWindowModel, TDetail> _DetailGetter { get; set; }
        protected virtual TDetail _CacheDetail { get; set; }
        /// <summary>
        /// Runs the delegate on every call and stores nothing, so a delegate that builds a list
        /// builds a new one on each call.
        /// </summary>
        public virtual TDetail GetDetail(IGetWindowModel window)
        {
            return _DetailGetter(window);
        }
    }

    class FunctionListEntryWithFunction: FunctionListEntry<String>
    {
        /// <summary>
        /// A String yields a web screen action for that string. A DictionaryAttribute yields a push
        /// action that builds a child screen from the dictionary, using the parent's current
        /// expression context. Any other value, including null, leaves the accessory action unset.
        /// </summary>
        public void CreateFunctionListAccessoryAction(Object info)
        {
            if (info is String)
            {
                var contextAction = CalculatorContextActions.FunctionListChildWebScreenContextAction((String)info);
                this.SetAccessoryAction(contextAction);
            }
            else if (info is DictionaryAttribute)
            {
                var infoDictionary = (DictionaryAttribute)info;
                Func<FunctionListContext, IScreenContext> childScreenContextGetter = parent =>
                {
                    return CalculatorScreenContexts.FromDictionary(parent.CurrentExpressionContext, infoDictionary);
                };
                this.SetAccessoryAction(ContextActions.Push(childScreenContextGetter));
            }
        }

        /// <summary>
        /// The String token text matches the fixed-detail base constructor, so GetDetail ignores
        /// its window argument for these rows.
        /// </summary>
        public FunctionListEntryWithFunction(String text, String hint, Object info, String tokenText) : base(text, hint, info, tokenText)
        {
            CreateFunctionListAccessoryAction(info);
        }

        public Boolean HasContent
        {
            get
            {
                // Whitespace-only token text counts as empty, so such rows get a NoContextAction
                // on selection.
                return !String.IsNullOrWhiteSpace(GetTokenText());
            }
        }

        public override void HandleAccessoryFailure()
        {
            // Appends the suffix to the hint, then invalidates the frame background so the changed
            // hint is redrawn.
            TextWithHint.AddHintSuffix(" loading info");
            this.TryInvalidateElement(InvalidationType.FrameBackgroundDraw);
        }

        public override ContextAction GetSelectionAction()
        {
            if (HasContent)
            {
                return new PopToBookmarkAction();
            }
            return new NoContextAction();
        }

        public override AccessoryType GetAccessoryType()
        {
            var result = AccessoryType.None;
            var info = Info;
            var infoString = info as String;
            var infoDictionary = info as DictionaryAttribute;
            // Only a non-empty string or any dictionary gives an info button; an empty string or
            // null Info gives no accessory.
            if (infoString.IsNonempty() || (infoDictionary != null))
            {
                result = AccessoryType.InfoButton;
            }
            return result;
        }


        /// <summary>
        /// Cuts the text at the first "=", so "f(x)=x^2" displays as "f(x)", and text that starts
        /// with "=" displays as empty.
        /// </summary>
        public override String DisplayText
        {
            get
            {
                var result = base.DisplayText;
                var indexOfSign = result.IndexOfInvariant("=");
                if (indexOfSign != -1)
                {
                    result = result.Substring(0, indexOfSign);
                }
                return result;
            }
        }

        /// <summary>
        /// Passing null as the window is valid because these rows were built with a fixed detail
        /// whose delegate ignores the window.
        /// </summary>
        public String GetTokenText()
        {
            return GetDetail(null);
        }

        public override String ToShortString()
        {
            return GetDetail(null);
        }
    }

    class FunctionListEntryWithSublist : FunctionListEntry<FunctionList>
    {
        /// <summary>
        /// The accessory type below is always Submenu, whatever value Info holds.
        /// </summary>
        public FunctionListEntryWithSublist(String text, String hint, String info, Func<IGetWindowModel, FunctionList> detailGetter) : base(text, hint, info, detailGetter)
        {
        }

        public override AccessoryType GetAccessoryType()
        {
            return AccessoryType.Submenu;
        }

        /// <summary>
        /// Returns a function that expects the current screen to be a FunctionListContext. It
        /// builds a DESCENDANT child context whose list is computed lazily, and that computation
        /// passes the parent's expression context to GetDetail as the window model.
        /// </summary>
        public Func<IScreenContext, IScreenContext> GetSelectionChildScreenContextGetter()
        {
            return screen =>
            {
                var functionListContext = screen as FunctionListContext;

                var parentContext = functionListContext.CurrentExpressionContext;

                Func<FunctionList> getChild = () =>
                {
                    return GetDetail(parentContext);
                };
                return new FunctionListContext(parentContext, Commands.Calculator.FunctionListSource.DESCENDANT, getChild);
            };
        }

        public override ContextAction GetSelectionAction()
        {
            return ContextActions.Push(GetSelectionChildScreenContextGetter());
        }

        public List<IListItem> GetChildren(IGetWindowModel window)
        {
            // Returns null when the detail is null; otherwise returns the list's Children, which
            // may itself be null.
            FunctionList list = GetDetail(window);
            if (list == null)
            {
                return null;
            }
            return list.Children;
        }

        public override IEnumerable<object> GetTreeDescriptionChildren()
        {
            // Passes a null window, so the detail delegate must accept null. For rows built by the
            // factory, the null is handed on to FunctionListFactory.FromDictionaryAttribute.
            return GetChildren(null);
        }
    }
}
