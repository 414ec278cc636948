/*
 * Attaches an exception to the event data held by the base class, so SaveFailed handlers in
 * RepositoryBase receive both the sender and the error.
 */
using System;

namespace RenneDor.Ezsocio.Core.Common
{
    /// <summary>
    /// 仓库错误处理
    /// </summary>
    public class FailedEventArgs : EventArgsBase
    {
        /// <summary>
        /// 异常对象
        /// </summary>
        private Exception _exception = null;

        public FailedEventArgs(object data, Exception exception)
            : base(data)
        {
            // Stored through the property setter; a null exception is accepted as is.
            Exception = exception;
        }

        public Exception Exception
        {
            get { return this._exception; }
            set { this._exception = value; }
        }
    }
}
