/*
 * Holds argument guards; IsNullValidate throws a plain Exception when a reference-type value is
 * null.
 */
using System;

namespace RenneDor.Ezsocio.Core.Validations
{
    /// <summary>
    /// 验证值和对象的非空、长度限制等
    /// </summary>
    public static class ValidationUtility
    {
        /// <summary>
        /// 验证值是否为空，为空时抛出异常
        /// </summary>
        public static void IsNullValidate<T>(T t) where T : class
        {
            if (t == null)
            {
                throw new Exception("The object of is null");
            }
        }


    }
}
