/*
 * Keeps the fields in a string-keyed dictionary held by a model that the subclass supplies, and
 * picks the active field by its key. GetCurrentExpression looks up CurrentExpressionKey in that
 * dictionary. ClearAll empties the model and then asks the subclass to redraw.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands.GenericProperties;


using System.Collections.Generic;

using static Zenmerio.Common.Debugging.CommonDebug;

namespace Zenmerio.Calculator.Core.Contexts
{
    abstract partial class ExpressionDictionaryContext :
         CurrentExpressionContext, IClearAllActionContext
    {
        /// <summary>
        /// Reads through to the model on every access, so the dictionary the model holds right now
        /// is the one used; nothing is cached here.
        /// </summary>
        public Dictionary<string, TokenExpressionGenericPropertyStore> Expressions
        {
            get
            {
                return this.GetDictionaryModel().Expressions;
            }
        }

        protected ExpressionDictionaryContext(IGetWindowModel source)
            : base(source)
        {
        }

        /// <summary>
        /// The model holding the fields by key and which one is active.
        /// </summary>
        public abstract ExpressionDictionaryModel GetDictionaryModel();

        /// <summary>
        /// Brings the screen up to date with the fields.
        /// </summary>
        public abstract void PerformUpdate();
        #region Accessing the current expression
        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            string key = CurrentExpressionKey;

            // A null key means no field is active; the null result makes CanPaste refuse and
            // CopyText return an empty string.
            if (key == null)
            {
                return null;
            }
            else
            {
                var dic = Expressions;
                TokenExpressionGenericPropertyStore result = null;
                // An unknown key also yields null rather than throwing: key "b" with only "a"
                // stored gives null.
                bool dictionaryContainsKey = dic.ContainsKey(key);
                if (dictionaryContainsKey)
                {
                    result = dic[key];
                }
                return result;
            }
        }
        #endregion

        #region ClearAll
        public virtual void ClearAll()
        {
            // The model is cleared before PerformUpdate so the redraw shows the emptied fields.
            this.GetDictionaryModel().ClearAll();
            PerformUpdate();
        }
        #endregion
    }
}
