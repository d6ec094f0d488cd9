/*
 * Turns any value into text for display and comparison, with null giving an empty string.
 */
namespace BelbeLio.Extensions
{
    using System;

    internal static class ObjectExtensions
    {
        /// <summary>
        /// 文字列化
        /// </summary>
        /// <param name="self">【this】対象オブジェクト</param>
        /// <param name="format">フォーマット</param>
        /// <returns>文字列</returns>
        public static String ToStringOrEmpty(this Object self, String format = "")
        {
            if (self != null)
            {
                // The format goes after the colon, so "N0" gives "{0:N0}"; the default empty
                // format gives the value's plain text.
                return string.Format("{0:" + format + "}", self);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
