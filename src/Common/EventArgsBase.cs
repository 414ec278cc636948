/*
 * Base event arguments that carry one payload object, set by the constructor through the virtual
 * Data property.
 */
using System;

namespace RenneDor.Ezsocio.Core.Common
{
    public abstract class EventArgsBase : EventArgs
    {
        public EventArgsBase(object data)
        {
            Data = data;
        }

        private object mData;

        public virtual object Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
