/*
 * Holds an on/off state for a toggle element whose size is taken from its native control.
 * WasToggled is the virtual hook that subclasses can override; by default it just stores the new
 * state.
 */
using System.Drawing;
using Zenmerio.Common.Maths;

using Zenmerio.Calculator.Core.Graphics.Framework;



namespace Zenmerio.Calculator.Core.Graphics
{
    public class ToggleElement : Element, IToggleable
    {
		public ToggleElement(bool on)
		{
			IsOn = on;
		}
		public bool IsOn{
			get;
			set;
		}
		public override ElementType GetElementType ()
		{
			return ElementType.Toggle;
		}
		public override SizeF DoMeasure (SizeF available)
		{
			this.GetSizeFromNativeElement (available);
			var measured = base.DoMeasure (available);
			return measured;
		}
		public bool GetOn ()
		{
			var This = IsOn;
			return This;
		}
		public virtual void WasToggled (bool nowOn)
		{
			SetOn (nowOn);
		}
		public void SetOn (bool nowOn)
		{
			IsOn = nowOn;
		}
	}
}
