/*
 * Properties read through Get, write through Set and report changes through Notify, and the Value
 * setter always calls Set and then Notify. The stores keep the value themselves and run a
 * DataWasSet hook when a different non-null value arrives. Display stores send Notify to a
 * replaceable NotifyDisplay callback that receives the store, so a listener can then call
 * GetDisplay. The list store converts each datum into a display entry: assigning a whole new list
 * rebuilds the managed display list, while Add and RemoveFirst edit the list in place and only
 * queue pending display changes.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Collections;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Commands.GenericProperties
{
    public abstract class AbstractProperty<T>
    {
        public abstract T Get();
        public abstract void Set(T value);
        public abstract void Notify();
        protected AbstractProperty() { }
        /// <summary>
        /// Setting Value notifies even when Set kept the old value, because Notify is called
        /// unconditionally after Set.
        /// </summary>
        public T Value
        {
            get => Get();
            set
            {
                Set(value);
                Notify();
            }
        }
    }

    

    /// <summary>
    /// With OptIn, Json.NET serializes only members marked JsonProperty, so the private Data
    /// property is the only state this class writes; IsReference makes shared instances serialize
    /// once and be referenced by id afterwards.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, IsReference = true, ItemTypeNameHandling = TypeNameHandling.Auto, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize)]
    public abstract class GenericPropertyStore<TData> : AbstractProperty<TData>
    {
        public abstract Action NotifyAction { get; }

        public GenericPropertyStore()
        {
        }
        private TData _Data { get; set; }

        [JsonProperty]
        private TData Data
        {
            get
            {
                return _Data;
            }
            set
            {
                // An equal value is ignored, so DataWasSet runs only on a real change; a null
                // value is stored but skips the hook, which lets subclasses treat the data as
                // non-null inside it.
                if (!EqualityComparer<TData>.Default.Equals(_Data, value))
                {
                    _Data = value;
                    if (value != null)
                    {
                        DataWasSet();
                    }                    
                }
            }
        }
        public override void Notify()
        {
            NotifyAction();
        }
        protected virtual void DataWasSet()
        {
        }
        /// <summary>
        /// Set stores without notifying; only the inherited Value setter follows it with Notify.
        /// </summary>
        public override void Set(TData value)
        {
            Data = value;
        }
        public override TData Get()
        {
            return Data;
        }
    }
    public class KeyedAction<TData>
    {
        public KeyedAction()
        {
            _Actions = new Dictionary<string, Action<TData>>();
        }
        private Dictionary<string, Action<TData>> _Actions { get; set; }
        /// <summary>
        /// Keys are copied and sorted with the default string comparer, so actions run in key order
        /// rather than insertion order; for keys "b" then "a", the "a" action runs first.
        /// </summary>
        public void PerformAll(TData data)
        {
            var actions = _Actions;
            var keys = actions.Keys.ToList();
            keys.Sort();
            foreach (var key in keys)
            {
                var action = actions[key];
                action(data);
            }
        }
        public void RemoveAction(string key)
        {
            _Actions.Remove(key);
        }
        /// <summary>
        /// A null action removes the key instead of storing a null delegate, so PerformAll never
        /// meets a null entry; an existing key is overwritten.
        /// </summary>
        public void SetAction(string key, Action<TData> action)
        {
            if (action == null)
            {
                RemoveAction(key);
            }
            else
            {
                _Actions[key] = action;
            }
        }
    }


    public class NotifyingSetter<TData>
    {
        public NotifyingSetter()
        {

        }
        public Action<TData> Set { get; set; }
        public Action<TData> Notify { get; set; }
    }
    public class GenericProperty<T> : AbstractProperty<T>
    {
        public GenericProperty(Func<T> get = null, Action<T> set = null, Action notify = null)
        {
            Getter = get;
            Setter = set;
            // Only the notifier gets a no-op default; getter and setter are stored exactly as
            // passed.
            Notifier = notify ?? ActionFactory.NoOp;
        }
        protected Func<T> Getter { get; set; }
        protected Action<T> Setter { get; set; }
        public Action Notifier { get; set; }
        public override T Get()
        {
            return Getter();
        }
        public override void Set(T value)
        {
            Setter(value);
        }
        public override void Notify()
        {
            Notifier();
        }
    }
    public abstract class GenericPropertyDisplayStore<TData, TDisplay> : GenericPropertyStore<TData>, IGetDisplay<TDisplay>
    {
        public abstract TDisplay GetDisplay();
        public GenericPropertyDisplayStore()
        {
            // Starts as a no-op so Notify can run before any listener is attached, including
            // during subclass constructors.
            NotifyDisplay = x => { };
        }
        /// <summary>
        /// Each read returns a lambda that looks up NotifyDisplay only when invoked, so a listener
        /// assigned later still receives the notification.
        /// </summary>
        public override Action NotifyAction =>
            () =>
            {
                NotifyDisplay(this);
            };

        public Action<IGetDisplay<TDisplay>> NotifyDisplay { get; set; }
    }


    public class UnitaryGenericPropertyDisplayStore<TData, TDisplay> : GenericPropertyDisplayStore<TData, TDisplay>
    {
        public UnitaryGenericPropertyDisplayStore(Func<TData, TDisplay> convert)
        {
            Convert = convert;
        }
        public static UnitaryGenericPropertyDisplayStore<TData, TDisplay> Create(Action<IGetDisplay<TDisplay>> notifyDisplay, Func<TData, TDisplay> convert)
        {
            var ret = new UnitaryGenericPropertyDisplayStore<TData, TDisplay>(convert);
            ret.NotifyDisplay = notifyDisplay;
            return ret;
        }
        private Func<TData, TDisplay> Convert { get; set; }
        /// <summary>
        /// The display is recomputed from the current value on every call; nothing is cached.
        /// </summary>
        public override TDisplay GetDisplay()
        {
            var data = Value;
            var convert = Convert;
            var disp = convert(data);
            return disp;
        }
    }
    public class GenericPropertyListStore<TDatum, TDisplayEntry>
        : GenericPropertyDisplayStore<List<TDatum>, ManagedListWithUpdates<TDisplayEntry>>, IClearCache
    {
        public GenericPropertyListStore(Func<TDatum, TDisplayEntry> convertEntry, ManagedListWithUpdates<TDisplayEntry> managedList)
        {
            // This runs before ConvertEntry and DisplayWithUpdates are assigned, so DataWasSet
            // sees both as null and skips the rebuild, and the Notify that follows reaches the
            // no-op NotifyDisplay set by the base constructor.
            Value = new List<TDatum>();
            ConvertEntry = convertEntry;
            DisplayWithUpdates = managedList;
        }
        public Zenmerio.Common.LIFOEdit<TDisplayEntry> PendingDisplayChange => DisplayWithUpdates.PendingChanges;
        private ManagedListWithUpdates<TDisplayEntry> DisplayWithUpdates { get; set; }
        private Func<TDatum, TDisplayEntry> ConvertEntry { get; set; }
        protected override void DataWasSet()
        {
            var item = DisplayWithUpdates;
            var convert = ConvertEntry;
            // The null check exists for the constructor's first assignment, which happens before
            // these fields are set.
            Func<bool> check = () => item != null && convert != null;
            if (check())
            {
                var data = Value;
                var displays = data.Select(datum => convert(datum));
                // Select is lazy, so entries are converted while UpdateAll enumerates them.
                item.UpdateAll(displays);
            }            
        }
        public void ClearCache()
        {
            DisplayWithUpdates.AppendClear();
        }
        /// <summary>
        /// The datum is appended to the existing list, so neither the Data setter nor DataWasSet
        /// runs; the converted entry is queued as a pending change instead, and no notification is
        /// sent.
        /// </summary>
        public void Add(TDatum datum)
        {
            var data = Value;
            data.Add(datum);
            var pending = PendingDisplayChange;
            var disp = ConvertEntry(datum);
            pending.Add(disp);
        }
        public void RemoveFirst(int nRemove)
        {
            var data = Value;
            // Clamps the count to the list size: with 3 items and nRemove 5, all 3 are removed and
            // 3 is passed on as the pending removal.
            nRemove = Math.Min(nRemove, data.Count);
            data.RemoveRange(0, nRemove);
            var pending = PendingDisplayChange;
            pending.Remove(nRemove);
        }
        public override ManagedListWithUpdates<TDisplayEntry> GetDisplay()
        {
            return DisplayWithUpdates;
        }
    }
}
