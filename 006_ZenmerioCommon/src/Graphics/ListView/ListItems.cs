/*
 * Builds the row objects that settings-style list views show, turning strings, drawer models,
 * getter and setter pairs, and callbacks into configured list items. Most overloads only adapt
 * their arguments and then call a more general overload. They wrap strings into text models with
 * DrawerModels.SettingsText, turn fixed values into lambdas that return them, and widen narrower
 * callbacks. Each chain ends in a list-item constructor or in the generic Drawer method, which
 * fills in the default drawer factory.
 */
using System;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics.ListView
{
    public static class ListItems
    {
        public static DrawerModelListItem Text(string text, IStyleSheet sheet = null)
        {
            return Drawer(DrawerModels.SettingsText(text, sheet));
        }

        public static DrawerModelListItem TextWithHint(string text, string hint=null)
        {
            // Unlike Text, no style sheet is applied here. The TextWithHint model is built
            // directly, with NaN as its scale argument, which is the same default
            // TextWithHintListItem uses. The hint may be null.
            return Drawer(new TextWithHint(text, hint, float.NaN, null));
        }

        public static IListItem SectionTitle(string text)
        {
            var item = Drawer(DrawerModels.SettingsTitle(text));
            // The section-title flag makes GetSuggestedRowHeight keep a title row at its packed
            // height instead of raising it to the list's minimum row height.
            item.SetIsSectionTitle(true);
            return item;
        }
            
        public static IListItem ListPickDetail(ListPick.ListPickModel lpModel, int index)
        {
            // A row is marked selected only when its index equals the pick model's current
            // property value; e.g. with Value 2, only the item built for index 2 gets isSelected
            // true.
            var currentIndex = lpModel.GenericProperty.Value;
            var isSelected = index == currentIndex;
            FamilyDrawer factory = lpModel.DetailedElementFactory;
            var drawerModel = lpModel.GetDisplayString(index);
            return new ListPickDetailListItem(drawerModel, isSelected, factory);
        }

        public static IListItem KeyValue(ListPick.ListPickModel lpModel)
        {
            return new KeyValueSettingsListItem(lpModel);
        }

        public static IListItem TwoColumnText(Func<string> left, Func<string> right, AccessoryType accessory=AccessoryType.None)
        {
            // The text delegates are called inside these lambdas, so left() and right() run again
            // each time a cell element is created rather than once here.
            Func<TextElementModel> leftModel = (() => DrawerModels.SettingsText(left(), null));
            Func<TextElementModel> rightModel = (() => DrawerModels.SettingsText(right(), null));

            // Both columns use the default drawer family. The drawer-model overload below differs
            // by drawing its right column with the Simple family.
            Func<IElement, IElement> createLeftElement = (e => DrawerElements.FromModel(e, leftModel(), FamilyDrawers.Default));
            Func<IElement, IElement> createRightElement = (e => DrawerElements.FromModel(e, rightModel(), FamilyDrawers.Default));

            // A null measure strategy is passed, so TwoElementSettingsListItem falls back to its
            // fixed-width pair default.
            return new TwoElementSettingsListItem(createLeftElement, createRightElement, null, accessory);
        }

        public static IListItem TwoColumnDrawer(Func<IDrawerModel> left, Func<IDrawerModel> right, AccessoryType accessory = AccessoryType.None)
        {
            // Here the right column is drawn with FamilyDrawers.Simple while the left keeps the
            // default family.
            Func<IElement, DrawerElement> createLeftElement = (e => DrawerElements.FromModel(e, left(), FamilyDrawers.Default));
            Func<IElement, DrawerElement> createRightElement = (e => DrawerElements.FromModel(e, right(), FamilyDrawers.Simple));
            return new TwoElementSettingsListItem(createLeftElement, createRightElement, null, accessory);
        }

        public static IListItem TwoColumnDrawer(IDrawerModel left, IDrawerModel right, AccessoryType accessory = AccessoryType.None)
        {
            // The fixed models are wrapped in lambdas that always return the same two instances,
            // so every element created draws these models.
            return TwoColumnDrawer(()=>left, ()=>right, accessory);
        }

        public static IListItem TwoColumnText(string left, string right)
        {
            return TwoColumnText(() => left, () => right, AccessoryType.None);
        }

        public static IListItem PushContext(IDrawerModel model, Contexts.IScreenContext childContext)
        {
            // The already-built context is wrapped in a getter, so every selection goes through
            // this one context instance.
            return PushContext(model, () => childContext);
        }

        public static IListItem PushContext(string text, Contexts.IScreenContext childContext)
        {
            return PushContext(text, () => childContext);
        }

        public static IListItem PushContext(string text, Func<Contexts.IScreenContext> pushContextGetter)
        {
            // String rows here get the StyleSheets.ListItem style, unlike most other string
            // overloads in this class, which pass a null style sheet.
            return PushContext(DrawerModels.SettingsText(text, StyleSheets.ListItem), pushContextGetter);
        }
        public static IListItem PushContext(IDrawerModel model, Func<Contexts.IScreenContext> pushContextGetter)
        {            
            // Every PushContext path ends here or in the generic variants: a Submenu accessory
            // plus a selection-action getter made by handing the context getter itself to
            // Navigation.ContextActionGetters.Push.
            var item = Drawer(model, AccessoryType.Submenu);
            item.SetSelectionActionGetter(Navigation.ContextActionGetters.Push(pushContextGetter));
            return item;
        }

        public static IListItem PushContext<TParentScreenContext>(string text, Func<TParentScreenContext, Contexts.IScreenContext> pushContextGetter)
            where TParentScreenContext : class, Contexts.IScreenContext
        {
            // The getter takes a TParentScreenContext argument, so the child context can be built
            // from it. The constraint requires a class implementing IScreenContext.
            var item = Drawer(text, AccessoryType.Submenu);
            item.SetSelectionActionGetter(Navigation.ContextActionGetters.Push(pushContextGetter));
            return item;
        }

        public static IListItem PushContext<TParentScreenContext>(IDrawerModel model, Func<TParentScreenContext, Contexts.IScreenContext> pushContextGetter)
            where TParentScreenContext : class, Contexts.IScreenContext
        {
            var item = Drawer(model, AccessoryType.Submenu);
            item.SetSelectionActionGetter(Navigation.ContextActionGetters.Push(pushContextGetter));
            return item;
        }

        public static EditableTextSettingsListItem EditableText(GenericProperties.ConcreteGenericPropertyStore<TextWithCursor> property, string title, AccessoryType accessory=AccessoryType.None)
        {
            // The title becomes a text model with no style sheet.
            var model = DrawerModels.SettingsText(title, null);
#pragma warning disable CS0252,CS0253
            return new EditableTextSettingsListItem(property, model, accessory);
#pragma warning restore CS0252,CS0253
        }

        public static EditableTextSettingsListItem EditableText(Func<TextWithCursor> getter, Action<TextWithCursor> setter, string title, string placeholder, AccessoryType accessory=AccessoryType.None)
        {
            var model = DrawerModels.SettingsText(title, null);
            return new EditableTextSettingsListItem(getter, setter, model, placeholder, accessory);
        }

        public static IntegerSettingsListItem Integer(Func<int> getter, Action<int> setter, IDrawerModel drawerModel, int minValue = int.MinValue, int maxValue = int.MaxValue)
        {
            // Every value the item sets first goes through RestrictToRange with minValue and
            // maxValue, so the bounds are applied here before the caller's setter sees the value.
            Action<int> limitedSetter = n =>
            {
                var adjustedValue = n.RestrictToRange(minValue, maxValue, false);
                setter(adjustedValue);
            };
            var sizing = WJOperatingSystem.Current.TextSizing;
            var repminstr = minValue.ToString();
            var repmaxstr = maxValue.ToString();
            // The sizing text is the longer decimal form of the two bounds, with the maximum
            // chosen on a tie, plus one extra '0'. For example, 0..100 gives "100" and then
            // "1000", and the int defaults give "-2147483648" and then "-21474836480". It goes
            // where the other Integer overload takes sizingText.
            var str = repminstr.Length > repmaxstr.Length ? repminstr : repmaxstr;
            var wildly_wide_text = str + '0';
            return new IntegerSettingsListItem(getter, limitedSetter, drawerModel, wildly_wide_text, AccessoryType.None);
        }

        public static IntegerSettingsListItem Integer(Func<int> getter, Action<int> setter, IDrawerModel drawer, string sizingText, AccessoryType accessory = AccessoryType.None)
        {
            return new IntegerSettingsListItem(getter, setter, drawer, sizingText, accessory);
        }

        public static IntegerSettingsListItem Integer(Func<int> getter, Action<int> setter, string text, int minValue = int.MinValue, int maxValue = int.MaxValue)
        {
            var model = DrawerModels.SettingsText(text, null);
            return Integer(getter, setter, model, minValue, maxValue);
        }

        public static DoubleSettingsListItem Double(Func<double> getter, Action<double> setter, string text, int getDecimalPlaces = 5)
        {
            var model = DrawerModels.SettingsText(text, null);
            var numChars = 2 + getDecimalPlaces; // 2 is generous, actually, since my understanding is that occasionally one leading digit occupies a half space or less.
            // With the default of 5 decimal places this is seven zeros.
            var wildly_wide_text = new string('0', numChars);
            return new DoubleSettingsListItem(getter, setter, model, getDecimalPlaces, wildly_wide_text, AccessoryType.None);
        }

        public static BooleanSettingsListItem Boolean(Func<bool> getter, Action<bool> setter, string text, AccessoryType accessory=AccessoryType.None)
        {
            var model = DrawerModels.SettingsText(text, null);
            return new BooleanSettingsListItem(getter, setter, model, accessory);
        }

        public static IListItem Boolean(Func<bool> getter, Action<bool> setter, IDrawerModel model, AccessoryType accessory = AccessoryType.None)
        {
            return new BooleanSettingsListItem(getter, setter, model, accessory);
        }

        public static IListItem Selectable<TContext>(string text, Action<IListItem, TContext> selectionAction) where TContext : class, Contexts.IScreenContext
        {
            return Selectable<TContext>(DrawerModels.SettingsText(text, null), selectionAction);
        }
        public static IListItem Selectable<TContext>(string text, Action<TContext> selectionAction) where TContext : class, Contexts.IScreenContext
        {
            // Callers that don't need the item get an adapter that ignores it. The string overload
            // then builds a text model with a null style sheet.
            Action<IListItem, TContext> temp = (item, ctx) => selectionAction(ctx);
            return Selectable<TContext>(text, temp);
        }
        public static IListItem Selectable<TContext>(IDrawerModel model, Action<IListItem, TContext> selectionAction) where TContext : class, Contexts.IScreenContext
        {
            return new SelectableSettingsListItem<TContext>(model, selectionAction);
        }
        public static IListItem Selectable<TContext>(IDrawerModel model, Action<TContext> selectionAction) where TContext : class, Contexts.IScreenContext
        {
            Action<IListItem, TContext> temp = (item, ctx) => selectionAction(ctx);
            return Selectable<TContext>(model, temp);
        }
        public static IListItem Selectable(IDrawerModel model, Action selectionAction)
        {
            // Parameterless actions run with TContext fixed to IScreenContext, and the context
            // argument is ignored.
            return Selectable<Contexts.IScreenContext>(model, ctx => selectionAction());
        }
        public static IListItem Selectable(string text, Action selectionAction)
        {
            return Selectable<Contexts.IScreenContext>(text, ctx => selectionAction());
        }


        public static DrawerModelListItem<TModel> Drawer<TModel>(TModel model, AccessoryType accessory=AccessoryType.None, FamilyDrawer factory=null)
            where TModel : class, IDrawerModel
        {
            // A null factory means FamilyDrawers.Default. The chosen factory is captured once, so
            // the item's factory getter always returns this same instance.
            if (factory == null)
            {
                factory = FamilyDrawers.Default;
            }
            return new DrawerModelListItem<TModel>(model, accessory, ()=>factory);
        }

        public static DrawerModelListItem Drawer(string text, AccessoryType accessory)
        {
            return Drawer(DrawerModels.SettingsText(text, null), accessory);
        }

        public static ConcreteListItem Concrete(IElement element)
        {
            return new ConcreteListItem(element);
        }

        /// <summary>
        /// Backing store for CountingItem. It is public and settable, so assigning null makes the
        /// next CountingItem read create a fresh instance.
        /// </summary>
        public static CountingListItem __CountingItem { get; set; }
        public static CountingListItem CountingItem
        {
            get
            {
                // Created lazily on first read and then reused, so every caller gets the same item
                // until the backing property is replaced.
                if (__CountingItem == null)
                {
                    __CountingItem = new CountingListItem();
                }
                return __CountingItem;
            }
        }

        public static IListItem LastAction(IGetLastAction getAction, string hintSuffix="")
        {
            // Returns null instead of an item when there is no last action or its string is null,
            // empty or whitespace; callers receive null and must handle it.
            var last = getAction.GetLastAction();
            var action = last?.ActionString;
            if (string.IsNullOrWhiteSpace(action))
            {
                return null;
            }
            var minutes = last.ActionTime.MinutesBeforeNow();
            var lastTime = "";
            // Counts of zero or fewer minutes leave the time text empty, so the hint is then only
            // hintSuffix. Up to 120 minutes shows minutes, up to 2880 shows hours from minutes /
            // 60, and anything longer shows days.
            if (minutes > 0)
            {
                if (minutes > 2 * 60)
                {
                    if (minutes > 48 * 60)
                    {
                        // 480 minutes are added before dividing by 1440, which shifts the day
                        // count up by eight hours' worth; e.g. 3000 minutes becomes 3480 before
                        // the division.
                        var days = (minutes + 48 * 10) / 24 / 60;
                        lastTime = $"{days} days ago";
                    }
                    else
                    {
                        var hours = (minutes + 0) / 60;
                        lastTime = $"{hours} hours ago";
                    }
                }
                else
                {
                    lastTime = $"{minutes} minutes ago";
                }
            }
            lastTime += hintSuffix;
            // The time text, with hintSuffix appended, becomes the hint shown beside the action
            // string.
            return Drawer(new TextWithHint(action, lastTime, float.NaN, null));
        }
    }
}
