/*
 * An attribute with no members or data that only marks whatever it decorates.
 */
using System;

namespace RenneDor.Ezsocio.Core.Caching
{
    /// <summary>
    /// 自定义缓存Attribute
    /// </summary>
    public class MyCacheAttribute : Attribute
    {
        public MyCacheAttribute()
        {

        }

    }
}
