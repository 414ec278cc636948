/*
 * Adds a ToJSON extension method to every BusinessBase subtype.
 */
using RenneDor.Ezsocio.Core.Common;
using RenneDor.Ezsocio.Core.Validations;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace RenneDor.Ezsocio.Core.Service
{
    public static class BusinessContractExtension
    {
        /// <summary>
        /// 将业务合同对象转为JSON对象
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ToJSON<TSource>(this TSource source) where TSource : BusinessBase
        {
            ValidationUtility.IsNullValidate(source);
            // TSource becomes the serializer's declared type, so the subtype's contract is written
            // rather than BusinessBase's.
            return JsonFormaterUtils.Serialize(source);
        }



    }


}
