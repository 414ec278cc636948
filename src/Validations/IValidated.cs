/*
 * Contract for objects that carry Enterprise Library validation results.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace RenneDor.Ezsocio.Core.Validations
{
    public interface IValidated
    {
        ValidationResults ValidationResults { get; set; }

    }
}
