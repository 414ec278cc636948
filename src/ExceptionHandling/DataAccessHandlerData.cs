/*
 * Configuration data for the custom exception handler; the Assembler attribute names the type that
 * Enterprise Library uses to build the handler.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;

namespace RenneDor.Ezsocio.Core.ExceptionHandling
{
    [AssemblerAttribute(typeof(DataAccessHandlerAssembler))]
    public class DataAccessHandlerData : CustomHandlerData
    {
        public DataAccessHandlerData()
        {
        }
    }
}
