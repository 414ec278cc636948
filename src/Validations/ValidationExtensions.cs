using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace RenneDor.Ezsocio.Core.Validations
{
    public static class ValidationExtensions
    {
        /// <summary>
        /// Validates through Enterprise Library's Validation block after casting to TEntity, so the
        /// validators for that type are applied. On failure the results are stored on the entity
        /// and false is returned. On success the entity's earlier ValidationResults are left
        /// unchanged.
        /// </summary>
        public static bool Validate<TEntity>(this IValidated entity)
            where TEntity : IValidated
        {
            bool result = true;
            var validationResults = Validation.Validate((TEntity)entity);
            if (!validationResults.IsValid)
            {
                entity.ValidationResults = validationResults;
                result = false;
            }

            return result;
        }
    }
}
