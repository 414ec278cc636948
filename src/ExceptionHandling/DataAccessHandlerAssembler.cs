using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using Microsoft.Practices.ObjectBuilder2;

namespace RenneDor.Ezsocio.Core.ExceptionHandling
{
    public class DataAccessHandlerAssembler : IAssembler<IExceptionHandler, ExceptionHandlerData>
    {
        /// This method is responsible for converting the configuration
        /// object into the runtime object.
        /// <param name="context">Context of the current build operation. Used to ask the
        /// correct subbuilder to build any inner configuration objects.</param>
        /// <param name="objectConfiguration">The top-level configuration object that the
        /// factory should use to create the runtime object.</param>
        /// <param name="configurationSource">Source for configuration objects, in case
        /// more information is needed..</param>
        /// <param name="reflectionCache">Used to retrieve name/value pair information
        /// being applied to the configuration or runtime object.</param>
        /// <returns>The fully constructed and initialized object.</returns>
        public IExceptionHandler Assemble(IBuilderContext context, ExceptionHandlerData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
        {
            return new DataAccessHandler();
        }
    }
}
