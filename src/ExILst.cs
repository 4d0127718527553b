using System.Collections;

namespace CommonClass
{
    /// <summary>
    /// クラスのメソッド拡張を行うときはここに実装する。
    /// ちなみに、拡張メソッドでも、staticメソッドじゃないメソッドを呼び出すこともできる。
    /// リストの拡張は、ここ！
    /// </summary>
    public static class ExILst
    {
        /// <summary>
        /// リストがＮＵＬＬかどうか？
        /// </summary>
        /// <param name="list">対象リスト</param>
        /// <returns>ＮＵＬＬの場合は、True</returns>
        public static bool Null(this IList list)
        {
            // For non-generic lists, null and Count 0 count the same.
            if (list == null) { return true; }
            if (list.Count == 0) { return true; }
            return false;
        }
    }
}
