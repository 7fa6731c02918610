using System;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    //Subclasses will define a string that will appear to the left of the value
    //and a value that will appear to the right of the string.  
    public abstract class GenericPropertySettingsListItem<TPayload> : AbstractTextListItem
    {
        /// <summary>
        /// A settings row that reads and writes its value through a getter and setter. Any change
        /// calls Notify, which clears the cached rendering.
        /// </summary>
        public GenericPropertySettingsListItem( Func<TPayload> getter, Action<TPayload> setter, string text )
            : base( text )
        {
            this.value = new GenericProperty<TPayload>( getter, setter, _ => this.Notify() );
        }

        protected GenericProperty<TPayload> value;

        public virtual GenericProperty<TPayload> GetGenericProperty()
        {
            var result = this.value;
            return result;
        }

        public void Notify()
        {
            this.ClearCache();
        }

        public TPayload Property
        {
            get
            {
                var result = value.Value;
                return result;
            }
            set
            {
                this.value.Value = value;
            }
        }

    }
}
