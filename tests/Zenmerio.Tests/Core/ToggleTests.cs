using Xunit;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Tests.Core
{
	/// <summary>
	/// The settings rows' switches and the platform check boxes turn a toggle over through
	/// ToggleOn on the 006 IToggleable (SetOn(on, sideEffects)).
	/// </summary>
	public class ToggleTests
	{
		class Switch : IToggleable
		{
			public bool On;
			public int SideEffectRuns;
			public bool GetOn() => On;
			public void SetOn(bool nowOn, bool sideEffects)
			{
				On = nowOn;
				if (sideEffects)
					SideEffectRuns++;
			}
		}

		[Fact]
		public void ToggleOnFlipsTheStateAndPassesTheSideEffectChoice()
		{
			var sw = new Switch();
			sw.ToggleOn(true);
			Assert.True(sw.On);
			Assert.Equal(1, sw.SideEffectRuns);

			sw.ToggleOn(false);
			Assert.False(sw.On);
			Assert.Equal(1, sw.SideEffectRuns);
		}
	}
}
