/*
 * Toggle bound to a boolean GenericProperty: it starts at the property's current value and writes
 * each new state back into it after the base class handles the toggle.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class GenericPropertyToggleElement : ToggleElement
	{
		public GenericPropertyToggleElement(GenericProperty<bool> property) : base(property.Value)
		{
			BoolProperty = property;
		}

		public GenericProperty<bool> BoolProperty
		{
			get;
			set;
		}

		public override void WasToggled(bool nowOn)
		{
			base.WasToggled(nowOn);

			var p = BoolProperty;
			p.Value = nowOn;
		}

		public override bool IsNativelySized
		{
			get { return true; }
		}
	}
}
