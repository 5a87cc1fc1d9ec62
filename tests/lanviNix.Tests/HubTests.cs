/*
 * Checks EventHub on its own, without a database. Handlers are keyed by an owner object and a
 * message type, and Notify reaches each handler for that type in registration order. Unregister
 * removes only the given owner's handler for that type.
 */
using System.Collections.Generic;
using lanviNix.Hubs;
using Xunit;

namespace lanviNix.Tests
{
    public class HubTests
    {
        [Fact]
        public void EventHubDeliversToRegisteredKeysUntilUnregistered()
        {
            var hub = new EventHub();
            var got = new List<string>();
            object screenA = new object(), screenB = new object();
            hub.Register<string>(screenA, s => got.Add("A:" + s));
            hub.Register<string>(screenB, s => got.Add("B:" + s));
            // This int handler never fires, because only strings are notified.
            hub.Register<int>(screenB, n => got.Add("int"));
            hub.Notify("00000123");
            hub.Unregister<string>(screenA);
            hub.Notify("00000124");
            Assert.Equal(new[] { "A:00000123", "B:00000123", "B:00000124" }, got);
        }
    }
}
