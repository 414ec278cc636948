using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace RenneDor.Ezsocio.Core.ExceptionHandling
{
    [ConfigurationElementTypeAttribute(typeof(DataAccessHandlerData))]
    public class DataAccessHandler : IExceptionHandler
    {
        /// <summary>
        /// When implemented by a class, handles the exception.
        /// </summary>
        /// <param name="exception">The exception to handle.</param>
        /// <param name="handlingInstanceId">The unique ID for the current handling chain.</param>
        /// <returns>The exception passed on to the next handler.</returns>
        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            return exception;
        }
    }
}
