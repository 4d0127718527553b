/*
 * Extension methods that treat a null or empty sequence as "Null" and give the opposite test.
 */
using System.Collections.Generic;
using System.Linq;

namespace CommonClass
{
    public static class ExIEnumerable
    {
        /// <summary>
        /// リストがＮＵＬＬかどうか？
        /// </summary>
        /// <typeparam name="T">リストの型</typeparam>
        /// <param name="list">対象リスト</param>
        /// <returns>ＮＵＬＬの場合は、True</returns>
        public static bool Null<T>(this IEnumerable<T> list)
        {
            if (list == null)
            {
                return true;
            }

            // Count() walks the whole sequence unless it is a collection. Since string implements
            // IEnumerable<char>, an empty string also counts as Null, as CsIPv6seg uses on its
            // string fields.
            if (list.Count() == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// リストがＮＵＬＬじゃないかどうか？
        /// </summary>
        /// <typeparam name="T">リストの型</typeparam>
        /// <param name="list">対象リスト</param>
        /// <returns>True：ＮＵＬＬじゃない場合,False：ＮＵＬＬの場合</returns>
        public static bool NotNull<T>(this IEnumerable<T> list)
        {
            return !list.Null();
        }
    }
}
