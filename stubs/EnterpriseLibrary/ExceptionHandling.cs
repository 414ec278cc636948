// Stands in for Enterprise Library's Exception Handling block: the handler contract and the
// configuration data types a custom handler derives from.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public interface IExceptionHandler
    {
        Exception HandleException(Exception exception, Guid handlingInstanceId);
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration
{
    public class ExceptionHandlerData
    {
    }

    public class CustomHandlerData : ExceptionHandlerData
    {
    }
}
