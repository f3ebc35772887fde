/*
 * Checks the event manager singleton. Register finds an object's methods marked with
 * EventSubscriber and calls them for fired topics: an exact topic fires only for itself, and a
 * regex topic fires for each topic it matches. A handler can also be given as a delegate inside
 * the attribute. All tests share the one instance from GetInstance and use distinct topic paths.
 * The last test registers a topic that is not a valid regex and checks that later wildcard
 * subscribers still get the event.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Framework.Tests
{
    public class EventManagerTests
    {
        public class Subscriber
        {
            public readonly List<string> Exact = new List<string>();
            public readonly List<string> Wildcard = new List<string>();

            [EventSubscriber("Test/Camera/Motion")]
            public void OnMotion(object sender, string topicName, EventArgs e)
            {
                // The args indexer returns the value stored under "zone", so the 3 set in the
                // first test gives "Test/Camera/Motion:3".
                Exact.Add(topicName + ":" + ((EventManagerArgs)e)["zone"]);
            }

            /// <summary>
            /// ".*" makes this topic a pattern: it matches both Camera topics fired below but not
            /// Test/Door/Open.
            /// </summary>
            [EventSubscriber("Test/Camera/.*")]
            public void OnAnyCamera(object sender, string topicName, EventArgs e)
            {
                Wildcard.Add(topicName);
            }
        }

        [Fact]
        public void PublishedEventReachesExactAndWildcardSubscribers()
        {
            Subscriber subscriber = new Subscriber();
            IEventManager manager = EventManager.GetInstance();
            manager.Register(subscriber);

            EventManagerArgs args = new EventManagerArgs("test");
            args["zone"] = 3;
            manager.Fire(this, "Test/Camera/Motion", args);
            manager.Fire(this, "Test/Camera/Tamper", new EventManagerArgs("test"));
            // Motion reaches both subscribers, Tamper reaches only the wildcard one, and Door/Open
            // reaches neither, as the two asserts check.
            manager.Fire(this, "Test/Door/Open", new EventManagerArgs("test"));

            Assert.Equal(new[] { "Test/Camera/Motion:3" }, subscriber.Exact);
            Assert.Equal(new[] { "Test/Camera/Motion", "Test/Camera/Tamper" }, subscriber.Wildcard);
        }

        [Fact]
        public void HandlerGivenInCodeIsCalled()
        {
            List<string> topics = new List<string>();
            IEventManager manager = EventManager.GetInstance();
            // The delegate inside the attribute is the handler, so the registered object needs no
            // method of its own for this topic.
            manager.Register(this, new EventSubscriberAttribute("Test/Code/Handler", (s, topic, e) => topics.Add(topic)));

            manager.Fire(this, "Test/Code/Handler", new EventManagerArgs("test"));

            Assert.Equal(new[] { "Test/Code/Handler" }, topics);
        }

        [Fact]
        public void WildcardTopicThatIsNoRegexDoesNotStopOtherWildcardSubscribers()
        {
            List<string> topics = new List<string>();
            IEventManager manager = EventManager.GetInstance();
            // A leading '*' has nothing to repeat, so .NET cannot build a regex from this topic;
            // the Alarm subscriber after it must still be called.
            manager.Register(this, new EventSubscriberAttribute("*/Alarm/Raised", (s, topic, e) => { }));
            manager.Register(this, new EventSubscriberAttribute("Test/Alarm/.*", (s, topic, e) => topics.Add(topic)));

            manager.Fire(this, "Test/Alarm/Raised", new EventManagerArgs("test"));

            Assert.Equal(new[] { "Test/Alarm/Raised" }, topics);
        }
    }
}
