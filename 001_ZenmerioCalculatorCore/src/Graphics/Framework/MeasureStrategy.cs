/*
 * Strategies that decide an element's own size once its children have been measured. The default
 * one returns the available size unchanged. The wrap one copies the Measured size of another
 * element, which a delegate supplies.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public abstract class MeasureStrategy
    {
        public abstract SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable);
        
        public MeasureStrategy()
        {
        }
    }

    public class DefaultMeasureStrategy : MeasureStrategy
    {
        public DefaultMeasureStrategy()
        {
        }

        /// <summary>
        /// The element claims all the space offered. For example, 200×50 available gives a 200×50
        /// SizeL.
        /// </summary>
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var result = new SizeL(internalAvailable);
            return result;
        }
    }

    /// <summary>
    /// Default is one shared instance. Wrap builds a new strategy for each call, because each one
    /// binds its own delegate.
    /// </summary>
    public static class MeasureStrategies
    {
        public static MeasureStrategy Wrap(Func<IElement> getWrapped)
        {
            return new WrapMeasureStrategy(getWrapped);
        }

        public static MeasureStrategy Default { get; } = new DefaultMeasureStrategy();
    }

    public class WrapMeasureStrategy : MeasureStrategy
    {
        public WrapMeasureStrategy(Func<IElement> getWrapped)
        {
            GetWrappedElement = getWrapped;
        }

        public Func<IElement> GetWrappedElement { get; set; }

        /// <summary>
        /// The delegate is called on every access, so it always returns whichever element the
        /// delegate currently gives back. That element must be measured before this strategy runs,
        /// or its Measured value will be out of date.
        /// </summary>
        public IElement WrapMe => this.GetWrappedElement();

        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var wrappedElement = WrapMe;
            var size = wrappedElement.Measured;
            var result = size.ToSizeL();
            return result;
        }
    }
}
