/*
 * Builds the models and row lists behind the calculator's list screens: history lists, equation
 * lists whose first row may be a game row, and reference browser lists. ReferenceItems starts from
 * the built-in rows, adds download, about or extra rows by context type, and falls back to a
 * single error row when building fails. Small helpers score image versions against a height cap,
 * test dictionary values against an integer or string, and hand the window model to rows during
 * layout preparation.
 */
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Model.ReferenceEditor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Zenmerio.Common.Debugging.CommonDebug;
using static Zenmerio.Common.StringAdditions;

namespace Zenmerio.Calculator.Core.ListView
{
    internal static class CalculatorListViewModels
    {
        /// <summary>
        /// A null recycleMe creates a fresh model after calling ApplyChanges(true) on the list, so
        /// it starts from the current rows. A recycled model keeps its list and only gets the new
        /// parent. On both paths the minimum row height comes from the window model's dummy
        /// input/output pair height.
        /// </summary>
        internal static CalculatorListViewModel FromInputOutputPairList(IElement parent, IGetWindowModel getModel, ManagedListWithUpdates<IListItem> list, DisplayHistoryViewModel context, CalculatorListViewModel recycleMe = null)
        {
            if (recycleMe == null)
            {
                list.ApplyChanges(true);
                recycleMe = new CalculatorListViewModel(parent, list, context);
            }
            else
            {
                recycleMe.SetParentReference(parent);
            }
            var dummyHeight = getModel.GetWindowModel().GetDummyInputOutputPairHeight();
            recycleMe.MinimumRowHeight = dummyHeight;
            return recycleMe;
        }
        /// <summary>
        /// Row 0 becomes a game row, with the game context passed for both of its context
        /// arguments. Every later equation becomes a plain list row that carries its position i,
        /// which picks its colour.
        /// </summary>
        internal static GameEquationsListViewModel GameEquationListViewModel(IElement parent, GameEquationListContext gameContext)
        {
            var eqns = gameContext.Equations;

            var tabType = gameContext.EquationsTabType;

            int count = eqns.Count;
            var list = Zenmerio.Common.Collections.ManagedLists.DefaultManagedList();
            for (int i = 0; i < count; i++)
            {
                var eqn = eqns[i];
                IListItem item;
                if (i == 0)
                {
                    item = new Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame.GameEquationListItem(eqn, gameContext, gameContext);
                }
                else
                {
                    item = new EquationListItem(eqn, gameContext, i, UserExpressionDisplayType.List);
                }
                list.Add(item);
            }
            var vm = new GameEquationsListViewModel(parent, list, gameContext);
            vm.SetBackgroundColor(CalculatorColors.EquationListBackground);
            return vm;
        }




        /// <summary>
        /// Unlike GameEquationListViewModel, this uses the game row only when the first equation is
        /// in guess-my-function mode, and it returns bare rows instead of a view model.
        /// </summary>
        internal static List<IListItem> GetRowsForModel(EquationListContext context)
        {
            var eqns = context.Equations;
            var tabType = context.EquationsTabType;
            int count = eqns.Count;
            var rows = new List<IListItem>();
            for (int i = 0; i < count; i++)
            {
                var eqn = eqns[i];
                IListItem item;
                if (i == 0 && eqn.MyEquationsTabMode == EquationsTabModes.GuessMyFunctionGame)
                {
                    var gameContext = context as GameEquationListContext;
                    // If the context fails this check, the first row falls back to an ordinary
                    // row, so the equation is still shown.
                    if (CommonDebug.ReturningNullCheck(gameContext))
                    {
                        item = new Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame.GameEquationListItem(eqn, gameContext, gameContext);
                    }
                    else
                    {
                        item = new EquationListItem(eqn, context, i, UserExpressionDisplayType.List);
                    }
                }
                else
                {
                    item = new EquationListItem(eqn, context, i, UserExpressionDisplayType.List);
                }
                ((EquationListItem) item).Index = i / (count / UserExpressionStoreConstants.NEquations(tabType));
                rows.Add(item);
            }
            return rows;
        }

        /// <summary>
        /// Scores an image version against a cap of 30% of the desired height. For a desired height
        /// of 100 the cap is 30: a version 20 high scores 10, one 28 high scores 2, and one 40 high
        /// scores float.MaxValue.
        /// </summary>
        public static float VersionErrorFunction(ImageVersion version, SizeF desiredSize)
        {
            float height = version.Size.Height;
            float desiredHeight = desiredSize.Height * 0.3f;
            if (height > desiredHeight)
            {
                return float.MaxValue;
            }
            return desiredHeight - height;
        }
        /// <summary>
        /// A boxed int is returned as it is and a boxed long is cast to int; any other object, null
        /// included, yields -1.
        /// </summary>
        private static int IntegerValueOrMinus1(object obj)
        {
            if (obj is int)
            {
                return (int)obj;
            }
            if (obj is long)
            {
                return (int)(long)obj;
            }
            return -1;
        }
        private static bool ObjectRepresentsInteger(object obj, int integer)
        {
            return IntegerValueOrMinus1(obj) == integer;
        }
        /// <summary>
        /// Compares the ToString output with str by ordinal equality, so a boxed 5 matches "5"; obj
        /// must not be null.
        /// </summary>
        public static bool ObjectRepresentsString(object obj, string str)
        {
            return obj.ToString() == str;
        }
        /// <summary>
        /// Returns false both when the key is missing and when its value is not the given integer.
        /// </summary>
        private static bool ValueForKeyRepresentsInteger(Dictionary<string, object> dict, string key, int integer)
        {
            if (dict.TryGetValue(key, out object obj))
            {
                if (ObjectRepresentsInteger(obj, integer))
                {
                    return true;
                }
            }
            return false;
        }
        private static bool ValueForKeyRepresentsString(Dictionary<string, object> dict, string key, string str)
        {
            if (dict.TryGetValue(key, out object obj))
            {
                if (ObjectRepresentsString(obj, str))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Makes one reference row per child of the context's root subject model, keeping their
        /// order.
        /// </summary>
        public static List<IListItem> BuiltInJsonReferenceItems(ReferenceContext context)
        {
            var children = context.RootSubjectModel.Children;
            var rows = new List<IListItem>();
            foreach (var child in children)
            {
                var row = ReferenceListItems.ReferenceRow(context, child);
                rows.Add(row);
            }
            return rows;
        }
        internal static IEnumerable<IListItem> ReferenceItems(ReferenceContext context)
        {
            List<IListItem> rv = null;
            var caughtException = (Exception) null;
            // This stays true if reading the context type throws, so the error row then includes
            // the contact hint.
            bool isUpgradable = true;
            try
            {

                isUpgradable = context.ReferenceContextType == ReferenceContextType.Root;
                var rows = BuiltInJsonReferenceItems(context);
                switch (context.ReferenceContextType)
                {
                    case ReferenceContextType.Root:
                        // Known references are offered only in the calculator app type; other app
                        // types show the built-in rows alone.
                        if (AppType.Current is CalculatorAppType)
                        {
                            var metas = ReferenceModel.KnownMetas ?? new List<ReferenceMetaModel>();
                            var metaItems = new List<IListItem>();
                            foreach (var aMeta in metas)
                            {
                                string name = aMeta.Title;
                                // A known reference whose title already matches a built-in row's
                                // text is skipped, so the same subject is not listed twice;
                                // download entries then go above the built-in rows and Get more
                                // goes last.
                                if (!rows.Any(item => (item as IGetText)?.GetText() == name))
                                {
                                    var item = ReferenceListItems.DownloadedReferenceListEntry(context, aMeta);
                                    metaItems.Add(item);
                                }
                            }
                            rv = metaItems.Concat(rows).ToList();
                            var thirdPartyItem = ListItems.PushContext(
                                new TextWithHint("Get more", null),
                                 () => new GetMoreReferenceContext());
                            rv.Add(thirdPartyItem);
                        }
                        else
                        {
                            rv = rows;
                        }
                        break;
                    case ReferenceContextType.Downloaded:
                        rv = rows;
                        rv.Add(ReferenceListItems.AboutReferenceListItem(context.MetaModel));
                        break;
                    case ReferenceContextType.ThirdParty:
                    default:
                        rv = rows;
                        break;
                }
            }
            catch (Exception e)
            {
                caughtException = e;
                // The exception is passed to HandleViaOS and kept, so its message can be added to
                // the error row below.
                e.HandleViaOS();
            }
            // rv is still null only when building failed, so the screen shows one text row
            // explaining why instead of an empty list.
            if (rv == null)
            {
                string errorMessage = "Reference database is missing!";
                if (isUpgradable)
                {
                    errorMessage += " Please write the author at the address in settings.";
                }
                if (caughtException != null)
                {
                    errorMessage += "\n" + caughtException.Message;
                }
                rv = new List<IListItem>()
                {
                    ListItems.Text(errorMessage)
                };
            }
            // Any reference whose first possible title starts with "Matrices and" gets the two
            // transform rows at the end, even when the error row replaced the list.
            var titleElement = context.GetTitleBarInfo(false).PossibleTitles.FirstOrDefault();
            bool isCat = titleElement.StartsWithInvariant("Matrices and");
            if (isCat)
            {
                IDrawerModel transform1 = new TextWithHint("Transform the Cat (linear)", "");
                IDrawerModel transform2 = new TextWithHint("Transform the Cat (affine)", "");

                transform1.SetStyleSheet(StyleSheets.TextWithHint);
                transform2.SetStyleSheet(StyleSheets.TextWithHint);
                rv.Add(ListItems.PushContext(transform1, (ReferenceContext ctx) => new TransformTheCatContext(ctx, false)));
                rv.Add(ListItems.PushContext(transform2, (ReferenceContext ctx) => new TransformTheCatContext(ctx, true)));
            }
            return rv;
        }
        public static IElement GetGameHistoryTitleElement(IElement parent)
        {
            return new GameHistoryTitleElement(parent);
        }
        public static float TableMinimumRowHeight => Screen.MainScreen.ScreenCM(0.4f);
        public static float GraphImageContextMinimumRowHeight => Screen.MainScreen.ScreenCM(1.1f);

        /// <summary>
        /// Runs the default preparation first. The row then receives the window model only when the
        /// list view model can supply one and the row can apply it.
        /// </summary>
        public static void WindowModelPrep(ListViewModel lvm, IListItem cell, int index, float lvmWidth)
        {
            ListViewModels.DefaultPrep(lvm, cell, index, lvmWidth);
            var ci = lvm as IGetWindowModel;
            var ami = cell as IApplyWindowModel;
            if (ci != null && ami != null)
            {
                ami.ApplyWindowModel(ci);
            }
        }
    }
}
