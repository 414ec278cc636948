/*
 * Adds ToJSON to lists of BusinessBase items. The list is passed to
 * ValidationUtility.IsNullValidate first, then serialised by JsonFormaterUtils.Serialize.
 */
using System.Collections.Generic;
using RenneDor.Ezsocio.Core.Common;
using RenneDor.Ezsocio.Core.Validations;

namespace RenneDor.Ezsocio.Core.Service
{
    public static class BusinessCollectionExtension
    {
        public static string ToJSON<TSource>(this List<TSource> source) where TSource : BusinessBase
        {
            ValidationUtility.IsNullValidate(source);
            return JsonFormaterUtils.Serialize(source);
        }
    }
}
