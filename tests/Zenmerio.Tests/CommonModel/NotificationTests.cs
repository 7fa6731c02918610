/*
 * Checks how the notification center delivers: a post reaches only handlers registered for its
 * key, a conditional add refuses a second registration, and removing the observer stops delivery.
 */
using System.Collections.Generic;
using Xunit;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Tests.CommonModel {
	public class NotificationTests {
		[Fact]
		public void PostReachesOnlyObserversOfItsKey() {
			var center = new NotificationCenter();
			var seen = new List<object>();
			var observer = new object();
			center.AddObserver(observer, NotificationKey.SettingsChanged, n => seen.Add(n.Info));
			center.AddObserver(observer, NotificationKey.FontSizesChanged, n => seen.Add("wrong"));

			var posted = center.Post(NotificationKey.SettingsChanged, this, 42);

			// Only the SettingsChanged handler ran, and it got the posted info 42; the
			// FontSizesChanged handler of the same observer never ran.
			Assert.Equal(new object[] { 42 }, seen);
			Assert.Same(this, posted.Sender);
		}

		[Fact]
		public void ConditionalAddDoesNotDoubleAndRemoveStopsDelivery() {
			var center = new NotificationCenter();
			int count = 0;
			var observer = new object();
			Assert.True(center.ConditionallyAddObserver(observer, "StressTest", () => count++));
			Assert.False(center.ConditionallyAddObserver(observer, "StressTest", () => count++));

			center.Post("StressTest");
			center.RemoveObserver(observer);
			center.Post("StressTest");

			// A count of one means the second add was refused and the post after RemoveObserver
			// reached no handler.
			Assert.Equal(1, count);
		}
	}
}
