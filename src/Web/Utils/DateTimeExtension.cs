/*
 * Date and text helpers for display. GetFormatTime renders a date as year and month using the
 * public, writable TIME_FORMAT pattern. GetPreviouseMonth applies that pattern to the current
 * local date shifted by a number of months. StringFormat cuts text to at most six characters.
 */
using System;

namespace RenneDor.Ezsocio.Core.Web.Utils
{
    public static class DateTimeExtension
    {
        public static string TIME_FORMAT = "yyyy年MM月";
        private const int Length = 6;

        /// <summary>
        /// 获得DateTime时间的格式化字符串，格式为"yyyy年MM月"
        /// </summary>
        /// <param name="Time"></param>
        /// <returns></returns>
        public static string GetFormatTime(DateTime Time)
        {
            return Time.ToString(TIME_FORMAT);
        }

        public static string GetPreviouseMonth(int month)
        {
            // The count is added as given, so an earlier month needs a negative value: -1 in March
            // yields February of the same year.
            return GetFormatTime(DateTime.Now.AddMonths(month));
        }

        public static string StringFormat(string content)
        {
            // Text of six or fewer characters is returned unchanged; "abcdefgh" becomes "abcdef".
            // A null content throws NullReferenceException.
            if (content.Length > Length)
            {
                return content.Substring(0, Length);
            }
            else
            {
                return content;
            }
        }
    }
}
