/*
 * Publishes game messages to an MSMQ queue whose path is read from app settings once, at
 * construction. Each message is XML-serialized with a formatter built for its runtime type and is
 * labelled with that type's full name, so the label names the body's type.
 */
using System.Configuration;
using System.Messaging;


namespace RenneDor.Ezsocio.Core.EventMessages
{
    /// <summary>
    /// 消息总线,提供消息的发送处理
    /// </summary>
    public class MessageBus
    {
        private readonly MessageQueue messageQueue;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MessageBus()
        {
            string msmqAdress = ConfigurationManager.AppSettings[OnoGameConstants.MSMQ_ADDERSS];
            messageQueue = new MessageQueue(msmqAdress);
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="gameMessage">待发送消息</param>
        public virtual void Send(OnoGameMessage gameMessage)
        {
            var message = new Message
            {
                Formatter = new XmlMessageFormatter(new[] { gameMessage.GetType() }),
                Label = gameMessage.GetType().FullName,
                Body = gameMessage
            };
            messageQueue.Send(message);
        }
    }
}
