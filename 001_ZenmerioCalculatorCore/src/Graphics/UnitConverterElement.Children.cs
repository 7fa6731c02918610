/*
 * Builds the unit converter element's children and keeps it in step with the converter. After the
 * children exist, the constructor subscribes the element to the default notification center.
 * Whenever the conversion type changes, the subscription runs PerformFullReload with the context
 * given at construction.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    internal partial class UnitConverterElement
    {                 
        public UnitConverterElement(UnitConverterContext converterContext) : base(null)
        {
            CreateChildren(converterContext);
            SetupNotifications(converterContext);
        }

        public UnitConverterKeyboardAndDisplayElement KeyboardAndDisplay { get; set; }

        public IElement Background { get; set; }

        public enum ConverterPickerUpdateType {
            New, Full, ReloadUnits, SelectedUnit
        }

        public Zenmerio.Common.Graphics.Picker.IPickerElement Picker { get; set; }

        public void SetupNotifications(UnitConverterContext context)
        {
            var center = NotificationCenter.DefaultCenter;
            // Removing this element's observers before adding means a repeat call to
            // SetupNotifications does not leave an earlier subscription in place.
            center.RemoveObserver(this);

            // The lambda captures the context argument, so the reload always uses the context
            // passed to the latest SetupNotifications call.
            center.AddObserver(this, NotificationKey.UnitConversionTypeChanged, n => PerformFullReload(context));
        }
    }
}
