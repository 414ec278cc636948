// Stands in for Enterprise Library's Common configuration types: only those the exception
// handler plug-in names.
using System;
using Microsoft.Practices.ObjectBuilder2;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }

    /// <summary>
    /// This stub declares no members, unlike Enterprise Library's IConfigurationSource, which
    /// declares GetSection.
    /// </summary>
    public interface IConfigurationSource
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder
{
    public interface IAssembler<TObject, TConfiguration>
    {
        TObject Assemble(IBuilderContext context, TConfiguration objectConfiguration,
            IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AssemblerAttribute : Attribute
    {
        public AssemblerAttribute(Type assemblerType)
        {
            AssemblerType = assemblerType;
        }

        public Type AssemblerType { get; private set; }
    }

    public class ConfigurationReflectionCache
    {
    }
}
