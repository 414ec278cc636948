/*
 * An integration test of MessageBus over Mono's System.Messaging. It needs a running RabbitMQ
 * broker and the "msmq_address" setting. Two messages are sent, and the test reads the queue
 * directly to check the label, body and order.
 */
using System;
using System.Messaging;
using RenneDor.Ezsocio.Core.EventMessages;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    [Serializable]
    public class FriendRequested : OnoGameMessage
    {
        public int UserId { get; set; }
        public string Friend { get; set; }
    }

    public class MessageBusTests
    {
        /// <summary>
        /// A static constructor runs before the first test in the class, so the provider is set
        /// before any MessageQueue is created.
        /// </summary>
        static MessageBusTests()
        {
            // Mono's System.Messaging finds its provider here: RabbitMQ on this machine.
            Environment.SetEnvironmentVariable("MONO_MESSAGING_PROVIDER", "Mono.Messaging.RabbitMQ.RabbitMQMessagingProvider,Mono.Messaging.RabbitMQ");
        }

        [Fact]
        public void SentMessagesAreReadBackInOrder()
        {
            var path = System.Configuration.ConfigurationManager.AppSettings["msmq_address"];
            var queue = new MessageQueue(path);
            // The formatter must list FriendRequested, or the body cannot be read back as that
            // type.
            queue.Formatter = new XmlMessageFormatter(new[] { typeof(FriendRequested) });

            var bus = new MessageBus();
            bus.Send(new FriendRequested { UserId = 42, Friend = "lilei" });
            bus.Send(new FriendRequested { UserId = 43, Friend = "hanmeimei" });

            // Receive waits at most ten seconds and throws on timeout instead of hanging the test.
            // The label is expected to be the message type's full name.
            var first = queue.Receive(TimeSpan.FromSeconds(10));
            Assert.Equal(typeof(FriendRequested).FullName, first.Label);
            Assert.Equal(42, ((FriendRequested)first.Body).UserId);
            Assert.Equal("lilei", ((FriendRequested)first.Body).Friend);
            Assert.Equal("hanmeimei", ((FriendRequested)queue.Receive(TimeSpan.FromSeconds(10)).Body).Friend);
        }
    }
}
