/*
 * Generic base for wrappers holding a single payload of type TPayload. Equality, hashing, display
 * text and string conversion come from the payload's own Equals, GetHashCode and ToString. Copying
 * goes through the ClonePayload hook, which by default shares the same payload reference. The
 * Encoding property, serialised by Json.NET, is produced by running an EncodingVisitor over the
 * wrapper.
 */
using Newtonsoft.Json;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using System;
using Zenmerio.Common;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public abstract class Wrapper<TPayload> : Wrapper
        , IEquatable<Wrapper<TPayload>>
    {
        public override string GetDisplayString(IGetWindowModel window)
        {
            // An attribute display string, when set, takes precedence over the payload formatted
            // with the window's number settings.
            return AttributeDisplayString ?? this.DisplayStringWithSettings(window.GetNumberDisplaySettingsViaWM());
        }

        public override string PayloadToString()
        {
            return GetPayload().ToString();
        }

        /// <summary>
        /// Returning the same reference means a clone shares a mutable payload with its source
        /// unless a subclass overrides this.
        /// </summary>
        public virtual TPayload ClonePayload(TPayload cloneMe)
        {
            return cloneMe;
        }

        /// <summary>
        /// The cast needs the same TPayload. Any other payload type fails it and returns false,
        /// leaving this wrapper unchanged.
        /// </summary>
        public override bool BecomeClone(IWrapper other)
        {
            var oThis = other as Wrapper<TPayload>;
            bool success = false;
            if (oThis != null)
            {
                var newPayload = ClonePayload(oThis.GetPayload());
                SetPayload(newPayload);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Initializes a new instance of the Wrapper class to hold the given payload.
        /// </summary>
        public Wrapper(TPayload payload)
        {
            _Payload = payload;
        }

        /// <summary>
        /// Uses the source's ClonePayload, so a subclass's deep copy also applies when copying
        /// through this constructor.
        /// </summary>
        protected Wrapper(Wrapper<TPayload> cloneMe) : base(cloneMe)
        {
            var p = cloneMe.GetPayload();
            var clone = cloneMe.ClonePayload(p);
            SetPayload(clone);
        }

        /// <summary>
        /// Changes only through SetPayload, which is internal, or through BecomeClone.
        /// </summary>
        private TPayload _Payload { get; set; }

        public TPayload GetPayload()
        {
            return _Payload;
        }

        internal void SetPayload(TPayload payload)
        {
            _Payload = payload;
        }

        public override string ToString()
        {
            string className = GetType().Name;
            string payload = PayloadToString();
            return className + " " + payload;
        }

        public override TreeTokenType TokenType
        {
            get
            {
                return TreeTokenType.SYMBOL;
            }
        }

        /// <summary>
        /// Non-null only when the payload's runtime value is a string. A null payload also gives
        /// null.
        /// </summary>
        public override string StringPayload
        {
            get
            {
                return GetPayload() as string;
            }
        }

        [JsonProperty]
        public string Encoding
        {
            get
            {
                var encoder = new EncodingVisitor(EncodingAttributeHandlings.Wrapper);
                Accept(encoder);
                var result = encoder.GetResult();
                return result;
            }
        }

        public override int GetMathHashCode()
        {
            var result = GetPayload().GetHashCode();
            return result;
        }

        /// <summary>
        /// Strict conversion refuses and returns null. Any other mode wraps the payload's ToString
        /// text in a new StringWrapper.
        /// </summary>
        public override StringWrapper ToStringWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            if(conversionType == WrapperConversionType.Strict)
            {
                return null;
            }
            return new StringWrapper(GetPayload().ToString(), false);
        }

        public override int GetHashCode()
        {
            return GetPayload().GetHashCode();
        }

        #region IEquatable<Wrapper<TPayload>> Members
        
        /// <summary>
        /// Compares payloads only, so two different subclasses of the same Wrapper&lt;TPayload&gt;
        /// with equal payloads are equal here.
        /// </summary>
        public bool Equals(Wrapper<TPayload> other)
        {
            if (((object)other) == null)
            {
                return false;
            }
            return GetPayload().Equals(other.GetPayload());
        }

        public override bool Equals(object obj)
        {
            return this.EqualsObjectImplementation(obj);
        }

        #endregion
    }
}
