/*
 * Empty serializable abstract root that concrete game event messages derive from to share one
 * type.
 */
using System;
namespace RenneDor.Ezsocio.Core.EventMessages
{
    /// <summary>
    /// 基类，主要核心继承需要挂接的字段，虽然是空类继承下去给最具体的事件传递参数带来方便
    /// </summary>
    [Serializable]
    public abstract class OnoGameMessage
    {
        protected OnoGameMessage()
        { }
    }

}
