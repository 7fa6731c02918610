/*
 * Holds a titled list of list items and presents it as a tree description node whose children are
 * exactly those items. WarmupNodes builds a function list from the raw functions dictionary node
 * for the given window and discards it. It also reads the constants and trig dictionary nodes and
 * throws their values away, so only the side effects of those getters and of the build remain.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;


namespace Zenmerio.Calculator.Core
{
    class FunctionList : ITreeDescription
    {
        /// <summary>
        /// Starts null, but the constructor and the setter both reject null, so Title is never null
        /// once an instance exists.
        /// </summary>
        private String _Title = null;
        public String Title
        {
            get {  return _Title; }
            set {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _Title = value;
            }
        }
        /// <summary>
        /// Not checked for null, so GetTreeDescriptionChildren can hand a null sequence to tree
        /// description callers.
        /// </summary>
        public List<IListItem> Children { get; set; }


        /// <summary>
        /// The built list goes to CommonDebug.Ignore, and the two discard assignments only run the
        /// property getters, so nothing from this method is kept.
        /// </summary>
        public static void WarmupNodes(IGetWindowModel window)
        {
            var dictionaryNode = TreeImports.RawFunctionsDictionaryNode;
            var expansionTo = UserExpressionStoreConstants.NEquations(UserExpressionType.Function);
            CommonDebug.Ignore(FunctionListFactory.FromDictionaryAttribute(dictionaryNode, Commands.Calculator.FunctionListSource.FUNC, window, expansionTo, new Requirements()));
            _ = TreeImports.RawConstantsDictionaryNode;
            _ = TreeImports.RawTrigDictionaryNode;
        }


        public FunctionList(String title, List<IListItem> children)
        {
            if (title == null)
            {
                throw new ArgumentNullException();
            }
            // Goes through the property, so the setter's null check runs again after the explicit
            // check above has already passed.
            Title = title;
            Children = children;
        }

        public IEnumerable<object> GetTreeDescriptionChildren()
        {
            return Children;
        }

        public string ToShortString()
        {
            return Title;
        }

        public bool RequiresMainThreadForTreeDescription()
        {
            return false;
        }
    }
}
