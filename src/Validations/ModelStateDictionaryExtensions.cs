/*
 * MVC helpers that copy validation results into model state and read a property value by name
 * through reflection.
 */
using System.Web.Mvc;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace RenneDor.Ezsocio.Core.Validations
{
    public static class ModelStateDictionaryExtensions
    {
        /// <summary>
        /// 校验对象验证结果扩展
        /// </summary>
        /// <param name="modelState"></param>
        /// <param name="results"></param>
        public static void AttachValidationErrors(this ModelStateDictionary modelState, ValidationResults results)
        {
            foreach (ValidationResult result in results)
            {
                // Each result's key becomes the model state key, so its error shows against that
                // field.
                modelState.AddModelError(result.Key, result.Message);
            }
        }

        public static object GetPropertyValue(this object obj, string propertyName)
        {
            var pro = obj.GetType().GetProperty(propertyName);
            // If no public instance property has that name, GetProperty returns null and this line
            // throws.
            return pro.GetValue(obj, null);
        }
    }
}
