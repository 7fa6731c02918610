/*
 * Builds properties that read, write and announce a value through separate get, set and notify
 * steps. AbstractProperty sends writes to Value through Set and then Notify, but only when the new
 * value differs. GenericProperty supplies those steps as delegates. GenericPropertyStore keeps the
 * value itself and calls DataWasSet when a different non-null value arrives.
 * GenericPropertyListStore stores a list of data and mirrors it into a display list of converted
 * entries, either rebuilding the whole display or queueing single additions and removals as
 * pending changes. Small helpers upcast a display source and run keyed actions in key order.
 */
using System;
using Zenmerio.Common.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.GenericProperties
{
    /// <summary>
    /// Base for properties whose storage and change announcement come from subclasses through Get,
    /// Set and Notify.
    /// </summary>
    public abstract class AbstractProperty<T>
    {
        public abstract T Get();
        public abstract void Set(T value);
        public abstract void Notify();
        /// <summary>
        /// Reads go straight to Get. Writes compare against the current value first, so assigning
        /// an equal value calls neither Set nor Notify. A different value is stored first and
        /// announced second, so listeners see the new value.
        /// </summary>
        public virtual T Value
        {
            get
            {
                return Get();
            }
            set
            {
                if (AnyType.DoesNotEqual(Value, value))
                {
                    Set(value);
                    Notify();
                }
            }
        }
    }

    /// <summary>
    /// Store whose change announcement passes this object to a replaceable Notifier delegate.
    /// </summary>
    public class ConcreteGenericPropertyStore<TData> : GenericPropertyStore<TData>, ISettableNotifierProperty<TData>, ISettableNotifier<ISettableNotifierProperty<TData>>, IGenericProperty<TData>
    {
        public ConcreteGenericPropertyStore() : base()
        {
        }

        public void DontNotify()
        {
            //No op
        }
        /// <summary>
        /// The base constructor stores data before Notifier is assigned. That store only reaches
        /// DataWasSet, not Notify, so no notifier is needed yet. A null notify becomes a no-op.
        /// </summary>
        public ConcreteGenericPropertyStore(TData data, Action<ISettableNotifierProperty<TData>> notify = null) : base(data)
        {
            // Appears that executing this after parent stores set... in case data changes notifications
            notify = notify ?? ((x) => DontNotify()); 

            Notifier = notify;

        }
        public Action<ISettableNotifierProperty<TData>> Notifier { get; set; }
        /// <summary>
        /// Reads Notifier once, so the returned action keeps calling the delegate that was current
        /// when the action was built, even if Notifier is reassigned later.
        /// </summary>
        public override Action GetNotifyAction()
        {
            var notifier = Notifier;
            return () => notifier(this);
        }
    }

    /// <summary>
    /// Property backed entirely by caller-supplied delegates; it holds no value of its own.
    /// </summary>
    public class GenericProperty<T> : AbstractProperty<T>, ISettableNotifierProperty<T>, ISettableNotifier<ISettableNotifierProperty<T>>, IGenericProperty<T>
    {
        /// <summary>
        /// Getter and Setter stay null when omitted, so Get or Set on such a property throws
        /// NullReferenceException. Only the notifier gets a no-op default.
        /// </summary>
        public GenericProperty(Func<T> get = null, Action<T> set = null, Action<ISettableNotifierProperty<T>> notify = null)
        {
            Getter = get;
            Setter = set;
            Notifier = notify ?? ActionFactory.TypedNoOp<ISettableNotifierProperty<T>>;
        }

        protected Func<T> Getter { get; set; }
        protected Action<T> Setter { get; set; }
        public Action<ISettableNotifierProperty<T>> Notifier { get; set; }

        public override T Get()
        {
            var getter = Getter;
            return getter();
        }

        public override void Set(T value)
        {
            var setter = Setter;
            setter(value);
        }

        public override void Notify()
        {
            Notifier(this);
        }
    }

    /// <summary>
    /// Store that announces changes by passing itself, as a display source, to NotifyDisplay;
    /// subclasses define what the display is.
    /// </summary>
    public abstract class GenericPropertyDisplayStore<TData, TDisplay> : GenericPropertyStore<TData>, IGetDisplay<TDisplay>
    {
        public GenericPropertyDisplayStore() : base()
        {
            NotifyDisplay = (x) => { };
        }
        /// <summary>
        /// NotifyDisplay is read when the action runs, not when it is built, so a reassignment made
        /// after this call still takes effect.
        /// </summary>
        public override Action GetNotifyAction()
        {
            return () => NotifyDisplay(this);
        }

        public Action<IGetDisplay<TDisplay>> NotifyDisplay { get; set; }

        public abstract TDisplay GetDisplay();

    }

    /// <summary>
    /// Keeps a List&lt;TDatum&gt; and a managed display list of TDisplayEntry in step, converting
    /// each datum with ConvertEntry. Whole-list changes rebuild the display through DataWasSet,
    /// while Add and RemoveFirst queue pending display edits instead.
    /// </summary>
    public class GenericPropertyListStore<TDatum, TDisplayEntry> : GenericPropertyDisplayStore<List<TDatum>, ManagedListWithUpdates<TDisplayEntry>>, IClearCache
    {
        #region Deletion

        /// <summary>
        /// A row can be deleted only when its index is inside the list and no display edits are
        /// pending, so a deletion never rebuilds the display over queued changes.
        /// </summary>
        public bool CanDeleteRow(int rowIndex)
        {
            var returnMe = false;
            if (rowIndex >= 0 && rowIndex < Value.Count)
            {
                if (!HasPendingChanges())
                {
                    returnMe = true;
                }
            }
            return returnMe;
        }
        /// <summary>
        /// The list is changed in place, so its reference stays the same and the Data setter's
        /// equality check would not fire. DataWasSet is therefore called directly to rebuild the
        /// display before Notify announces the change.
        /// </summary>
        public bool DeleteRow(int rowIndex)
        {
            var returnMe = CanDeleteRow(rowIndex);
            if (returnMe)
            {
                var myValue = Value;
                var deletedEntry = myValue[rowIndex];
                DeletedEntries.Add(deletedEntry);
                myValue.RemoveAt(rowIndex);
                DataWasSet();
                Notify();
            }

            return returnMe;
        }

        /// <summary>
        /// Appends at the end rather than at the deleted row's old index, and drops the first equal
        /// item from the deleted list. Neither the display nor listeners are updated here.
        /// </summary>
        public void RestoreDeletedEntry(TDatum entry)
        {
            Value.Add(entry);
            DeletedEntries.Remove(entry);
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller affect this store.
        /// </summary>
        public List<TDatum> GetDeletedEntries()
        {
            return DeletedEntries;
        }

        #endregion
        /// <summary>
        /// Display edits that are queued but not yet applied; Add and RemoveFirst write here.
        /// </summary>
        public LIFOEdit<TDisplayEntry> PendingDisplayChange { get { return DisplayWithUpdates.PendingChanges; } }
        private ManagedListWithUpdates<TDisplayEntry> DisplayWithUpdates { get; set; }
        private Func<TDisplayEntry, TDatum, TDisplayEntry> ConvertEntry { get; set; }
        /// <summary>
        /// Maps an existing display entry back to its datum, so DataWasSet can hand that entry to
        /// ConvertEntry for reuse. This delegate may be null.
        /// </summary>
        private Func<TDisplayEntry, TDatum> FindDatumForRecyclingPurposes { get; set; }
        private List<TDatum> DeletedEntries { get; set; } = new List<TDatum>();

        /// <summary>
        /// Value is assigned before the delegates and the display list, so the DataWasSet it
        /// triggers finds them unset and leaves the display alone.
        /// </summary>
        public GenericPropertyListStore(Func<TDisplayEntry, TDatum, TDisplayEntry> convertEntry, Func<TDisplayEntry, TDatum> findDatumForRecyclingPurposes, ManagedListWithUpdates<TDisplayEntry> managedList) : base()
        {
            Value = new List<TDatum>();
            ConvertEntry = convertEntry;
            FindDatumForRecyclingPurposes = findDatumForRecyclingPurposes;
            DisplayWithUpdates = managedList;
        }

        /// <summary>
        /// Rebuilds every display entry from the current data. For each datum it searches the
        /// current and pending display entries for one whose found datum equals it, and passes that
        /// entry (or default) to ConvertEntry. Select is lazy, so the searches and conversions run
        /// while UpdateAll enumerates. Nothing happens until both the display list and ConvertEntry
        /// are set.
        /// </summary>
        protected override void DataWasSet()
        {
            var myUpdates = DisplayWithUpdates;
            var convert = ConvertEntry;
            var find = FindDatumForRecyclingPurposes;

            if (Checks.AllNotNull(myUpdates, convert))
            {
                var myValue = Value;
                var curPending = myUpdates.GetCurrentAndPending(0);

                var newEntries = myValue.Select(
                    datum =>
                    {
                        TDisplayEntry original = default(TDisplayEntry);
                        if (find != null)
                        {
                            original = curPending.OnlyOrDefault((entry) => AnyType.DoesEqual(find(entry), datum));
                        }

                        var converted = convert(original, datum);
                        return converted;
                    });


                myUpdates.UpdateAll(newEntries);
            }

        }
        public override void Notify()
        {
            base.Notify();
        }
        public void ClearCache()
        {
            DisplayWithUpdates.AppendClear();
        }
        /// <summary>
        /// Adds to the data and queues one converted entry as a pending display addition, without
        /// rebuilding the display. No existing entry is reused.
        /// </summary>
        public void Add(TDatum datum)
        {
            Value.Add(datum);
            var pendingChange = PendingDisplayChange;
            var displayEntry = ConvertEntry(default(TDisplayEntry), datum);
            pendingChange.Add(displayEntry);
        }

        /// <summary>
        /// The count is clamped to the list size: with 3 items and nRemove 5, 3 are removed from
        /// both the data and the pending display edits. A negative count makes RemoveRange throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveFirst(int nRemove)
        {
            var myValue = Value;
            nRemove = Math.Min(nRemove, myValue.Count);
            myValue.RemoveRange(0, nRemove);
            PendingDisplayChange.Remove(nRemove);
        }

        public override ManagedListWithUpdates<TDisplayEntry> GetDisplay()
        {
            return DisplayWithUpdates;
        }

        public bool HasPendingChanges()
        {
            return !PendingDisplayChange.IsEmpty;
        }
    }

    /// <summary>
    /// Only members marked JsonProperty are serialized, here just Data. IsReference keeps shared
    /// instances as references.
    /// </summary>
    [JsonObject( MemberSerialization.OptIn,
        ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize,
        ItemTypeNameHandling = TypeNameHandling.Auto,
        IsReference = true) ]
    public abstract class GenericPropertyStore<TData> : AbstractProperty<TData>
    {
        TData _Data { get; set; }
        /// <summary>
        /// Stores a value only when it differs by the type's default equality. DataWasSet runs only
        /// for a non-null new value, so setting null clears the value without calling that hook.
        /// </summary>
        [JsonProperty]
        TData Data
        {
            get
            {
                return _Data;
            }
            set
            {
                if (!EqualityComparer<TData>.Default.Equals(_Data,value))
                {
                    _Data = value;
                    if (value != null)
                    {
                        DataWasSet();
                    }
                }
            }
        }

        public GenericPropertyStore()  : base()
        {
            
        }

        /// <summary>
        /// Stores the initial value through Set, which can reach a subclass's DataWasSet before the
        /// subclass constructor body has run.
        /// </summary>
        public GenericPropertyStore(TData value) : base()
        {
            Set(value);
        }

        /// <summary>
        /// Set never notifies; announcement happens here or through the Value setter, using the
        /// action each subclass builds.
        /// </summary>
        public override void Notify()
        {
            GetNotifyAction().SafeInvoke(ErrorHandling.BreakPoint);
        }

        protected virtual void DataWasSet()
        {
        }

        public override void Set(TData value)
        {
            Data = value;
        }

        public override TData Get()
        {
            return Data;
        }

        public abstract Action GetNotifyAction();
    }
    

    /// <summary>
    /// Wraps a display source so it can be used where a source of a base display type is expected.
    /// The type constraint makes the cast always valid, and null passes through.
    /// </summary>
    class IGetDisplayCasting<TChildDisplay, TParentDisplay> : IGetDisplay<TParentDisplay>
        where TChildDisplay : TParentDisplay
        where TParentDisplay : class
    {
        IGetDisplay<TChildDisplay> InnerGetDisplay { get; set; }
        public TParentDisplay GetDisplay()
        {
            var childDisplay = InnerGetDisplay.GetDisplay();

            var returnMe = (TParentDisplay)childDisplay;
            return returnMe;
        }

        public IGetDisplayCasting(IGetDisplay<TChildDisplay> inner)
        {
            InnerGetDisplay = inner;
        }
    }

    static class IGetDisplayAdditions
    {
        public static IGetDisplay<TParentClass> CastToParentClass<TChildClass, TParentClass>(this IGetDisplay<TChildClass> innerGetDisplay)
            where TChildClass : TParentClass
            where TParentClass : class
        {
            var returnMe = new IGetDisplayCasting<TChildClass, TParentClass>(innerGetDisplay);
            return returnMe;
        }
    }

    /// <summary>
    /// Holds actions by string key; setting an existing key replaces its action.
    /// </summary>
    class KeyedAction<TData>
    {
        Dictionary<string, Action<TData>> _Actions { get; set; }
        public KeyedAction()
        {
            _Actions = new Dictionary<string, Action<TData>>();
        }

        /// <summary>
        /// Keys are copied to a list before any action runs, so the actions run in sorted key order
        /// over that snapshot.
        /// </summary>
        public void PerformAll(TData data)
        {
            var myActions = _Actions;

            //Sort to make better guarantee about performance
            var sortedKeys = myActions.Keys.ToList();
            sortedKeys.Sort();

            foreach (var key in sortedKeys)
            {
                var action = myActions[key];
                action(data);
            }
        }

        public void RemoveAction(string key)
        {
            _Actions.Remove(key);
        }

        /// <summary>
        /// A null action removes the key instead of storing null.
        /// </summary>
        public void SetAction(string key, Action<TData> action)
        {
            if (action == null)
            {
                RemoveAction(key);
                return;
            }

            _Actions[key] = action;
        }
    }
}
