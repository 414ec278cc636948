/*
 * Base for business contract objects that can be serialized as data contracts and carry their own
 * validation results.
 */
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using RenneDor.Ezsocio.Core.Validations;

namespace RenneDor.Ezsocio.Core.Service
{
    [DataContract]
    public abstract class BusinessBase : IValidated
    {
        public ValidationResults ValidationResults { get; set; }


    }
}
