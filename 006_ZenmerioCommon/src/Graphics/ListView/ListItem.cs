/*
 * Defines the row items of a list view and the helpers that act on them. ListItem holds the
 * per-row state: it builds its element on demand through the abstract CreateRawElement, wraps and
 * caches it, and keeps only a weak reference to the list view model that last built it. Reload
 * events decide whether that cache is dropped, kept or relaid out. DrawerModelListItem draws a row
 * from a drawer model with left and right drawer factories. GenericPropertyListItem and its
 * settings subclasses pair that label with an editor bound to a settable property. The extension
 * classes route invalidation, actions, accessory taps and reloads through the cached element and
 * the weakly held model.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Common.Graphics.ListView
{
    public static class IScrollElementAdditions
    {
        /// <summary>
        /// Reads the size from the content element's arranged rectangle rather than measuring the
        /// content.
        /// </summary>
        public static SizeF GetContentSize(this IScrollElement scroll)
        {
            var content = scroll.GetContentElement();
            var rectangle = content.GetArranged();
            var size = rectangle.Size;
            return size;
        }
    }

    /// <summary>
    /// Row whose element comes from a supplied getter. The getter runs each time CreateRawElement
    /// runs, which ListItem.GetElement calls only when nothing is cached.
    /// </summary>
    public class ConcreteListItem : ListItem
    {
        public Func<IElement, IElement> ElementGetter { get; set; }

        public override IElement CreateRawElement(IElement parent)
        {
            var element = ElementGetter(parent);
            return element;
        }

        public ConcreteListItem(Func<IElement, IElement> elementGetter)
        {
            ElementGetter = elementGetter;
        }

        /// <summary>
        /// Wraps one prebuilt element. Every creation reparents that same instance to the requested
        /// parent and returns it, so after a cache clear the same element is reused rather than
        /// rebuilt.
        /// </summary>
        public ConcreteListItem(IElement element)
        {
            var elementGetter = new Func<IElement, IElement>((e) =>
            {
                element.SetParent(e);
                return element;
            });
            ElementGetter = elementGetter;
        }
    }

    public static class IListItemAdditions
    {
        /// <summary>
        /// Text and hint are updated only when the item exposes a TextWithHint drawer model.
        /// Invalidation does not depend on that, so with invalidate true the existing element is
        /// invalidated even when the result is false.
        /// </summary>
        public static bool TryUpdateTwh(this IListItem item, String text, String hint, bool invalidate)
        {
            var updated = false;
            var gdm = item as IGetDrawerModel;
            var model = gdm?.GetDrawerModel();
            if (model is TextWithHint twh)
            {
                twh.Update(text, hint);
                updated = true;
            }
            if (invalidate)
            {
                item.TryInvalidateElement();
            }
            return updated;
        }

        /// <summary>
        /// Forwards the tap to the list view model. When that model was never set or has been
        /// collected, the tap is ignored.
        /// </summary>
        public static void FrontEndAccessoryTapped(this IListItem item)
        {
            var lvm = item.TryGetListViewModel();
            if (lvm is null)
            {
                return;
            }
            lvm.AccessoryButtonTapped(item);
        }

        /// <summary>
        /// Prefers the cached element. Otherwise GetElement with a null model builds an element
        /// that is neither wrapped for accessories nor cached, so repeated calls each build a new
        /// one.
        /// </summary>
        public static IElement GetExistingElementWithEmergencyBackup(this IListItem item)
        {
            var element = item.GetExistingElement();
            if (element is null)
            {
                //Emergency backup - create an element without a list view model
                element = item.GetElement(null, 0);
            }
            return element;
        }

        /// <summary>
        /// Returns whether an element was invalidated
        /// </summary>
        public static bool TryInvalidateElement(
                        this IListItem item, 
                        InvalidationType type = InvalidationType.FrameBackgroundDraw, 
                        bool recursive = true)
        {
            // Nothing is invalidated when the item is null or has no cached element yet. Recursive
            // invalidation covers the whole subtree; otherwise only the row element is
            // invalidated.
            bool invalidated = false;
            if (item != null)
            {
                var element = item.GetExistingElement();
                if (element != null)
                {
                    if (recursive)
                    {
                        element.InvalidateAllTree(type);
                    }
                    else
                    {
                        element.Invalidate(type);
                    }
                    invalidated = true;
                }
            }
            return invalidated;
        }

        /// <summary>
        /// Each overload installs a selection action getter. The ContextAction overloads capture
        /// the action once and replace null with ContextActions.None, so the getter never yields
        /// null.
        /// </summary>
        public static void SetSelectionAction(this IListItem item, Action action)
        {
            item.SetSelectionActionGetter(ContextActionGetters.Concrete(action));
        }

        public static void SetSelectionAction(this IListItem item, ContextAction action)
        {
            action = action ?? ContextActions.None;
            item.SetSelectionActionGetter(() => action);
        }

        public static void SetSelectionAction<TScreenContext>(this IListItem item, Action<TScreenContext> action) where TScreenContext : class, IScreenContext
        {
            item.SetSelectionActionGetter(ContextActionGetters.Concrete(action));
        }

        /// <summary>
        /// On a variable typed as DrawerModelListItem, that class's instance SetAccessoryAction is
        /// chosen over this extension, because C# prefers instance methods.
        /// </summary>
        public static void SetAccessoryAction(this IListItem item, ContextAction action)
        {
            action = action ?? ContextActions.None;
            item.SetAccessoryActionGetter(() => action);
        }

        public static void SetAccessoryAction<TScreenContext>(this IListItem item, Action<TScreenContext> action) where TScreenContext : class, IScreenContext
        {
            item.SetAccessoryActionGetter(ContextActionGetters.Concrete(action));
        }

        public static void DoClearLayout(this IListItem item, bool includingWidthAndHeightProperties)
        {
            // Works only on an element that exists and implements IClearLayout. A null item or a
            // missing element makes this a no-op.
            var element = item?.GetExistingElement() as IClearLayout;
            element?.ClearLayout(includingWidthAndHeightProperties);
        }

        public static void RequestListViewReload(this IListItem item, bool forceFromScratch)
        {
            // The cache is dropped first so the next GetElement builds a fresh element. If the
            // list view model is gone, only the cache clear happens.
            item.ClearCache();
            var lvm = item.TryGetListViewModel();
            lvm?.NativeReload(forceFromScratch);
        }
    }

    public class BooleanSettingsListItem : GenericPropertyListItem<bool>
    {
        public BooleanSettingsListItem(Func<bool> getter, Action<bool> setter, IDrawerModel text, AccessoryType accessory) : base(getter, setter, text, accessory)
        {
        }

        /// <summary>
        /// The right side is a platform toggle bound to the item's property.
        /// </summary>
        public override IElement CreateRightElement(IElement parent)
        {
            var prop = GetGenericProperty();
            var element = ToggleElements.Platform(parent,prop);
            return element;
        }
    }

    public class DoubleQSettingsListItem : GenericPropertyListItem<double?>
    {
        /// <summary>
        /// Read when the editor is created, so a change affects only editors built afterwards.
        /// </summary>
        public int GetDecimalPlaces { get; set; }

        public DoubleQSettingsListItem(Func<double?> getter,
                                       Action<double?> setter,
                                       IDrawerModel text,
                                       int getDecimalPlaces = 5,
                                       AccessoryType accessory = AccessoryType.None) : base(getter, setter, text, accessory)
        {
            GetDecimalPlaces = getDecimalPlaces;
        }

        public override IElement CreateRightElement(IElement parent)
        {
            var prop = GetGenericProperty();
            var getDecimalPlaces = GetDecimalPlaces;

            var element = new GenericPropertyDoubleQInputElement(parent, prop, getDecimalPlaces)
            {
                TextInputType = TextInputType.Decimal
            };
            return element;
        }
    }

    public class DoubleSettingsListItem : GenericPropertyListItem<double>
    {
        public int GetDecimalPlaces { get; set; }

        public string SizingText { get; set; }

        public DoubleSettingsListItem(Func<double> getter,
                                      Action<double> setter,
                                      IDrawerModel text,
                                      int getDecimalPlaces = 5,
                                      String sizingText = null,
                                      AccessoryType accessory = AccessoryType.None) : base(getter, setter, text, accessory)
        {
            GetDecimalPlaces = getDecimalPlaces;
            SizingText = sizingText;
        }

        public override IElement CreateRightElement(IElement parent)
        {
            var prop = GetGenericProperty();
            var getDecimalPlaces = GetDecimalPlaces;

            var element = new GenericPropertyDoubleInputElement(parent, prop, getDecimalPlaces)
            {
                TextInputType = TextInputType.Decimal
            };
            // A TextForWidth the element already has takes precedence; SizingText fills it in only
            // when the element leaves it null.
            element.TextForWidth = element.TextForWidth ?? SizingText;
            return element;
        }
    }

    /// <summary>
    /// Row drawn from a drawer model. The left factory draws the raw element, and the accessory
    /// action has a local override that falls back to the base class's getter.
    /// </summary>
    public abstract class DrawerModelListItem : ListItem, IGetDrawerModel, IGetText
    {
        protected IDrawerModel Model { get; set; }

        public string GetText()
        {
            return Model.GetText();
        }

        public Func<FamilyDrawer> LeftFactoryGetter { get; set; }
        public Func<FamilyDrawer> RightFactoryGetter { get; set; }

        public virtual FamilyDrawer GetLeftFactory()
        {
            var f = LeftFactoryGetter();
            return f;
        }

        public virtual FamilyDrawer GetRightFactory()
        {
            var f = RightFactoryGetter();
            return f;
        }

        public virtual IDrawerModel GetDrawerModel()
        {
            return Model;
        }

        public virtual IElement GetLeftElement(IElement parent)
        {
            var f = GetLeftFactory();
            var m = Model;
            return DrawerElements.FromModel(parent, m, f);
        }

        /// <summary>
        /// When non-null, this overrides the getter-based accessory action from ListItem; setting
        /// null restores that fallback.
        /// </summary>
        private ContextAction _AccessoryAction { get; set; }

        public override ContextAction GetAccessoryAction()
        {
            if (_AccessoryAction != null)
            {
                return _AccessoryAction;
            }
            else
            {
                return base.GetAccessoryAction();
            }
        }

        public void SetAccessoryAction(ContextAction accessoryAction)
        {
            _AccessoryAction = accessoryAction;
        }

        /// <summary>
        /// Missing factory getters default to FamilyDrawers.Default on the left and SimpleDefault
        /// on the right. A missing selection getter defaults to one returning ContextActions.None,
        /// so none of these getters starts out null.
        /// </summary>
        public DrawerModelListItem(IDrawerModel model,
                                   AccessoryType accessory = AccessoryType.None,
                                   Func<FamilyDrawer> leftFactoryGetter = null,
                                   Func<FamilyDrawer> rightFactoryGetter = null,
                                   Func<ContextAction> selectionActionGetter = null)
        {
            Model = model;
            _AccessoryType = accessory;

            if (leftFactoryGetter is null)
            {
                leftFactoryGetter = (() => FamilyDrawers.Default);
            }

            var f = leftFactoryGetter;
            f.Invoke();

            if (rightFactoryGetter is null)
            {
                rightFactoryGetter = (() => FamilyDrawers.SimpleDefault);
            }

            LeftFactoryGetter = leftFactoryGetter;
            RightFactoryGetter = rightFactoryGetter;

            if (selectionActionGetter is null)
            {
                selectionActionGetter = () => ContextActions.None;
            }

            _SelectionActionGetter = selectionActionGetter;
        }

        /// <summary>
        /// Only the left factory is used here; the right factory is consulted by subclasses such as
        /// KeyValueSettingsListItem.
        /// </summary>
        public override IElement CreateRawElement(IElement parent)
        {
            var model = Model;
            var drawer = GetLeftFactory();
            var element = DrawerElements.FromModel(parent, model, drawer);
            return element;
        }
    }

    /// <summary>
    /// Hides Model and GetDrawerModel with TModel-typed versions. The getter casts with as, so a
    /// model of another type reads as null through these members while the base members still see
    /// it.
    /// </summary>
    public class DrawerModelListItem<TModel> : DrawerModelListItem where TModel : class, IDrawerModel
    {
        new protected TModel Model
        {
            get { return base.Model as TModel; }
            set { base.Model = value; }
        }

        new public TModel GetDrawerModel()
        {
            return Model;
        }

        /// <summary>
        /// A section title is returned only for rows marked as section titles whose model is a
        /// TextElementModel; every other case yields null.
        /// </summary>
        public override string GetIOSSectionTitleText()
        {
            String titleText = null;
            if (IsSectionTitle())
            {
                titleText = GetDrawerModel() is TextElementModel t ? t.GetText() : null;
            }
            return titleText;
        }

        /// <summary>
        /// Accepts any IDrawerModel and passes no selection getter, so selection defaults to
        /// ContextActions.None.
        /// </summary>
        public DrawerModelListItem(IDrawerModel model,
                                   AccessoryType accessory = AccessoryType.None,
                                   Func<FamilyDrawer> leftFactoryGetter = null,
                                   Func<FamilyDrawer> rightFactoryGetter = null)
            : base(model, accessory, leftFactoryGetter, rightFactoryGetter)
        {

        }
    }

    public class EditableTextSettingsListItem : GenericPropertyListItem<TextWithCursor>
    {
        public EditableTextSettingsListItem(
            Func<TextWithCursor> getter,
            Action<TextWithCursor> setter,
            IDrawerModel title,
            String placeholder,
            AccessoryType accessory) : base(getter, setter, title, accessory)
        {
            Placeholder = placeholder;
            // Both constructors run _Setup, so the input type starts as plain text with no width
            // text. Placeholder is set only by this constructor.
            _Setup();
        }

        public String Placeholder { get; set; }

        private void _Setup()
        {
            InputType = TextInputType.Text;
            TextForWidth = null;
        }

        public String TextForWidth { get; set; }
        public TextInputType InputType { get; set; }

        public EditableTextSettingsListItem(
            ISettableNotifierProperty<TextWithCursor> property,
            IDrawerModel title,
            AccessoryType accessory) : base(property, title, accessory)
        {
            _Setup();
        }

        public override IElement CreateRightElement(IElement parent)
        {
            var prop = GetGenericProperty();
            var placeholder = Placeholder;
            var element = new GenericPropertyTextInputElement(parent, prop)
            {
                TextInputType = InputType,
                Placeholder = placeholder
            };
            // TextForWidth is copied only when set, leaving the element's own value otherwise.
            if(TextForWidth != null)
            {
                element.TextForWidth = TextForWidth;
            }
            return element;
        }
    }

    /// <summary>
    /// Base for settings rows. The drawer model forms the left label and subclasses supply the
    /// right editor. CreateRawElement pairs the two through FixedWidthElementPairs using LayoutMode
    /// and the accessory type.
    /// </summary>
    public abstract class GenericPropertyListItem<TPayload> : DrawerModelListItem
    {
        protected ISettableNotifierProperty<TPayload> GenericProperty;

        public abstract IElement CreateRightElement(IElement parent);

        public virtual ISettableNotifierProperty<TPayload> GetGenericProperty()
        {
            return GenericProperty;
        }

        public IMeasureFamily2 LayoutMode { get; set; }
            = FamilyMeasureStrategies2.FixedWidthElementPairDefault;

        protected GenericPropertyListItem(ISettableNotifierProperty<TPayload> property,
                                       IDrawerModel text,
                                       AccessoryType accessory) : base(text, accessory)
        {
            this.GenericProperty = property;
        }

        /// <summary>
        /// Adapts a getter/setter pair into a GenericProperty and delegates to the property
        /// constructor.
        /// </summary>
        public GenericPropertyListItem(Func<TPayload> getter,
                                       Action<TPayload> setter,
                                       IDrawerModel text,
                                       AccessoryType accessory) : this(new GenericProperty<TPayload>(getter, setter, null), text, accessory)
        {

        }

        public virtual IElement CreateLeftElement(IElement parent)
        {
            var m = Model;
            var f = GetLeftFactory();
            var e = m.GetElement(parent, f);
            return e;
        }

        public override IElement CreateRawElement(IElement parent)
        {
            // Each side is passed as a factory taking its parent, so it is created under whatever
            // parent FixedWidthElementPairs supplies.
            Func<IElement, IElement> leftGetter = (e) => CreateLeftElement(e);
            Func<IElement, IElement> rightGetter = (e) => CreateRightElement(e);
            var a = LayoutMode;
            var at = GetAccessoryType();
            var cell = FixedWidthElementPairs.FromElements(parent, leftGetter, rightGetter, a, at);
            return cell;
        }

        public bool IsDebug()
        {
            return false;
        }
    }

    public class IntegerSettingsListItem : GenericPropertyListItem<int>
    {
        public bool CanBeNegative { get; set; }
        public String TextForWidth { get; set; }
        public bool UseList { get; set; }


        public IntegerSettingsListItem(Func<int> getter,
                                       Action<int> setter,
                                       IDrawerModel text,
                                       String textForWidth = null,
                                       AccessoryType accessory = AccessoryType.None) : base(getter, setter, text, accessory)
        {
            // Negative input is allowed unless CanBeNegative is cleared before the editor is
            // created. The flag selects Integer or PositiveInteger input at that moment.
            CanBeNegative = true;
            TextForWidth = textForWidth;
        }

        public override IElement CreateRightElement(IElement parent)
        {
            var prop = GetGenericProperty();
            var element = new GenericPropertyIntegerInputElement(parent, prop)
            {
                TextInputType = CanBeNegative ? TextInputType.Integer : TextInputType.PositiveInteger
            };
            // An empty TextForWidth, like a null one, leaves the element's own value.
            if (!String.IsNullOrEmpty(TextForWidth))
            {
                element.TextForWidth = TextForWidth;
            }
            return element;
        }
    }
    /// <summary>
    /// Row showing a setting's key on the left and the currently picked value on the right.
    /// Selecting it pushes a ListPickContext over the same ListPickModel.
    /// </summary>
    public class KeyValueSettingsListItem : DrawerModelListItem
    {
        public ContainerContextType ContainerContextType { get; set; }

        public ListPickModel Detail { get; set; }

        public IDrawerModel Value
        {
            get
            {
                // Recomputed from Detail on each read, so it follows the current pick.
                return Detail.GetCurrentElementModel();
            }
        }

        override public ContextAction GetSelectionAction()
        {
            // Detail is read when the action is built, so replacing Detail later does not change
            // an action already returned.
            var lp = Detail;
            var action = ContextActions.Push<ListPickContext>( () => new ListPickContext(lp) );
            return action;
        }

        public KeyValueSettingsListItem(DrawerModel key,
                                            ListPickModel detail)
        : base(key)
        {
            Detail = detail;
            this.ContainerContextType = Graphics.ListView.ContainerContextType.Scroll;

            // Any change to the pick property drops the cached element, so the next GetElement
            // rebuilds the row with the new value.
            detail.GenericProperty.Notifier += (ppy) => { Notify(ppy.Value); };

            // A model-supplied summary drawer replaces the default right factory.
            if (detail.SummaryElementFactory != null)
            {
                RightFactoryGetter = () => detail.SummaryElementFactory;
            }
        }

        public void Notify(int n)
        {
            // The new value is not used; clearing the cache is enough because the right element
            // reads Value when rebuilt.
            ClearCache();
        }

        public KeyValueSettingsListItem(ListPickModel lpModel)
            : this(TextElementModel.FromSettingsKey(lpModel.Title), lpModel)
        {
        }

        public IElement GetRightElement(IElement parent)
        {
            var model = Value;
            var drawer = GetRightFactory();
            var element = model.GetElement(parent, drawer);
            return element;
        }

        /// <summary>
        /// Unlike GenericPropertyListItem, this always uses the default pair layout, passes no
        /// accessory type, and gives the left element a fixed left padding.
        /// </summary>
        public override IElement CreateRawElement(IElement parent)
        {
            var color = Color.Black;

            Func<IElement, IElement> leftGetter = (e) =>
                {
                    var left = GetLeftElement( e);
                    left.SetPadding(Paddings.FixedWidthElementPairLeftPadding);
                    return left;
                };
            Func<IElement, IElement> rightGetter = (e) => GetRightElement( e);

            var layoutMode = FamilyMeasureStrategies2.FixedWidthElementPairDefault;
            var cell = FixedWidthElementPairs.FromElements(
                parent,
                leftGetter,
                rightGetter,
                layoutMode);
            return cell;
        }
    }

    /// <summary>
    /// Base row. It keeps at most one cached element plus the accessory type and the getters for
    /// the selection and accessory actions, which default to no action.
    /// </summary>
    public abstract class ListItem : IListItem, IClearCache, IClearLayout
    {
        public abstract IElement CreateRawElement(IElement parent);

        private bool _IsSectionTitle { get; set; }

        public bool IsSectionTitle()
        {
            return _IsSectionTitle;
        }

        public void SetIsSectionTitle(bool isTitle)
        {
            _IsSectionTitle = isTitle;
        }

        public void ClearCache()
        {
            _CachedElement = null;
        }

        public void ClearLayout(bool includingWidthAndHeightProperties)
        {
            this.DoClearLayout(includingWidthAndHeightProperties);
        }

        public ListItem()
        {
            _AccessoryType = AccessoryType.None;
            _SelectionActionGetter = ContextActionGetters.NoAction;
            _AccessoryActionGetter = ContextActionGetters.NoAction;
        }

        private IElement _CachedElement { get; set; }

        public IElement GetCachedElement()
        {
            return _CachedElement;
        }

        public void CacheElement(IElement cacheMe)
        {
            _CachedElement = cacheMe;
        }

        /// <summary>
        /// Full and ClearCachedElements drop the cache so the next GetElement rebuilds.
        /// KeepCachedElements changes nothing. RelayoutCachedElements and RepositionAndRedraw keep
        /// the element but clear its layout tree. Any value not listed is ignored.
        /// </summary>
        public void HandleContextReload(ReloadType reload)
        {
            switch (reload)
            {
                case ReloadType.Full:
                case ReloadType.ListViewRowsClearCachedElements:
                    _CachedElement = null;
                    break;
                case ReloadType.ListViewRowsKeepCachedElements:
                    break;
                case ReloadType.ListViewRowsRelayoutCachedElements:
                case ReloadType.RepositionAndRedraw:
                    _CachedElement?.ClearLayoutTree();
                    break;
            }
        }

        /// <summary>
        /// Returns the cached element whatever model and row are passed, creating one only on a
        /// miss. With a model, the model is remembered weakly, and the element is created, wrapped
        /// for accessories, given a minimum height and cached. With a null model, the raw element
        /// is created without a parent and is not cached.
        /// </summary>
        public IElement GetElement(IListViewModel model, int rowIndex)
        {
            IElement element = _CachedElement;

            if (element is null)
            {
                Func<IElement, IElement> elementCreator = CreateRawElement;
                if (model is null)
                {
                    element = elementCreator(null);
                }
                else
                {
                    _SetListViewModel(model);
                    // The list view model itself is passed as the parent element.
                    var raw = elementCreator(model);
                    element = ListViewAccessoryFactory.WrapForAccessoryIfNeeded(model, raw, this);
                    if (!IsSectionTitle())
                    {
                        // Section titles keep their own MinHeight; other rows have it combined
                        // with the model's minimum for this row index.
                        element.MinHeight = element.MinHeight.MaxDefined(model.GetMinimumRowHeight(rowIndex));
                    }

                    CacheElement(element);
                }
            }
            return element;
        }

        public virtual void HandleAccessoryFailure()
        {
        }

        public virtual void UpdateContentFromModel()
        {
            var element = _CachedElement;
            element?.UpdateContentFromModel();
        }

        /// <summary>
        /// Held weakly so a cached row does not keep its list view model alive, which means
        /// TryGetListViewModel can return null.
        /// </summary>
        private WeakReference<IListViewModel> ListViewModelReference { get; set; }

        /// <summary>
        /// Reuses one WeakReference and retargets it, so the item follows whichever model most
        /// recently built its element.
        /// </summary>
        private void _SetListViewModel(IListViewModel model)
        {
            if (ListViewModelReference is null)
            {
                ListViewModelReference = new WeakReference<IListViewModel>(model);
            }
            else
            {
                ListViewModelReference.SetTarget(model);
            }
        }

        public IListViewModel TryGetListViewModel()
        {
            IListViewModel listViewModel = null;
            var weak = ListViewModelReference;
            if (weak != null)
            {
                listViewModel = weak.TryGetTarget();
            }
            return listViewModel;
        }

        public virtual IElement GetExistingElement()
        {
            return _CachedElement;
        }

        protected AccessoryType _AccessoryType { get; set; }

        public virtual AccessoryType GetAccessoryType()
        {
            return _AccessoryType;
        }

        public virtual void SetAccessoryType(AccessoryType type)
        {
            _AccessoryType = type;
        }

        public void SetAccessoryActionGetter(Func<ContextAction> getter)
        {
            _AccessoryActionGetter = getter;
        }

        protected Func<ContextAction> _AccessoryActionGetter { get; set; }

        /// <summary>
        /// The getter runs on every request, so it can compute the action when asked.
        /// </summary>
        public virtual ContextAction GetAccessoryAction()
        {
            var f = _AccessoryActionGetter();
            return f;
        }

        /// <summary>
        /// Selection goes through the list view model; with no live model the selection is dropped.
        /// </summary>
        public void FrontEndWasSelected()
        {
            var lvm = TryGetListViewModel();
            lvm?.SelectItem(this);
        }

        protected Func<ContextAction> _SelectionActionGetter { get; set; }

        public void SetSelectionActionGetter(Func<ContextAction> getter)
        {
            _SelectionActionGetter = getter;
        }

        public virtual ContextAction GetSelectionAction()
        {
            var selectionAction = _SelectionActionGetter();
            return selectionAction;
        }

        /// <summary>
        /// Every row reports itself selectable unless a subclass overrides this.
        /// </summary>
        public virtual ISelectionInfo GetSelectionInfo()
        {
            return SelectionInfo.Selectable;
        }

        public virtual String GetIOSSectionTitleText()
        {
            return null;
        }
    }
}
