/*
 * String helpers for fixed-width splitting from either end, integer parsing with a fallback,
 * taking the last characters, and repetition; the mask conversion in CCF uses SplitWithNum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonClass
{
    /// <summary>
    /// 文字列拡張
    /// </summary>
    public static class ExtensionsString
    {
        /// <summary>
        /// 文字列を、左からn文字ずつに分割する
        /// </summary>
        /// <param name="str">対象文字列</param>
        /// <param name="n">分割する文字数</param>
        /// <returns>分割した文字列のリスト（最後の要素は、n文字未満の場合がある）</returns>
        public static List<string> SplitWithNum(this string str, int n)
        {
            List<string> list = new List<string>();
            // n must be at least 1, since i advances by n.
            for (int i = 0; i < str.Length; i += n)
            {
                // Example: "abcdefg" with 3 gives "abc", "def", "g"; Math.Min keeps the last piece
                // inside the string.
                list.Add(str.Substring(i, Math.Min(n, str.Length - i)));
            }
            return list;
        }

        /// <summary>
        /// 文字列を、右からn文字ずつに分割する
        /// </summary>
        /// <param name="str">対象文字列</param>
        /// <param name="n">分割する文字数</param>
        /// <returns>右から順に並んだ、分割した文字列のリスト（最後の要素は、n文字未満の場合がある）</returns>
        public static List<string> SplitWithNumRev(this string str, int n)
        {
            List<string> list = new List<string>();
            for (int i = str.Length; i > 0; i -= n)
            {
                // Example: "abcdefg" with 3 gives "efg", "bcd", "a"; Math.Max and Math.Min shorten
                // the leftmost piece, and an empty string gives an empty list.
                list.Add(str.Substring(Math.Max(0, i - n), Math.Min(n, i)));
            }
            return list;
        }

        /// <summary>
        /// 文字列をintに変換する
        /// </summary>
        /// <param name="str">対象文字列</param>
        /// <param name="defaultValue">変換できない場合の値</param>
        /// <returns>変換した値。変換できない場合（NULLを含む）は、defaultValue</returns>
        public static int ParseEx(this string str, int defaultValue)
        {
            int work;
            // A null, non-numeric or out-of-range string makes TryParse fail, so defaultValue is
            // returned.
            return int.TryParse(str, out work) ? work : defaultValue;
        }

        /// <summary>
        /// 右からn文字を取り出す
        /// </summary>
        /// <param name="str">対象文字列</param>
        /// <param name="n">文字数</param>
        /// <returns>末尾のn文字</returns>
        public static string Right(this string str, int n)
        {
            // n must lie between 0 and the length, or Substring throws.
            return str.Substring(str.Length - n);
        }

        /// <summary>
        /// 文字列をn回繰り返す
        /// </summary>
        /// <param name="str">対象文字列</param>
        /// <param name="n">繰り返す回数</param>
        /// <returns>n回繰り返した文字列</returns>
        public static string Repeat(this string str, int n)
        {
            // An n of 0 gives an empty string.
            return string.Concat(Enumerable.Repeat(str, n));
        }
    }
}
