/*
 * Adds an IsEmail string extension that checks the whole string against one email pattern.
 */
using System.Text.RegularExpressions;

namespace RenneDor.Ezsocio.Core.Web.Utils
{
    public static class StringExtension
    {
        //    \w 匹配任何字母和数字及下划线。等价于‘[A-Za-z0-9_] ’。 
        // +   暗含有一个或多个该符号前的表达式 。 
        //*    暗含有0个或多个该符号前的表达式 
        //\\   区分@前面的.才会匹配 
//.   匹配除换行符以外的任意字符。 
//[abc]   匹配[]范围中的任意
        public static bool IsEmail(this string email)
        {
            return Regex.IsMatch( email,
           @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        }
    }

}
