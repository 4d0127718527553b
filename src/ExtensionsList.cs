using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace CommonClass
{
    /// <summary>
    /// リスト拡張
    /// </summary>
    public static class ExtensionsList
    {
        /// <summary>
        /// リストがＮＵＬＬかどうか？
        /// </summary>
        /// <typeparam name="T">リストの型</typeparam>
        /// <param name="list">対象リスト</param>
        /// <returns>ＮＵＬＬの場合は、True</returns>
        public static bool Null<T>(this List<T> list)
        {
            // For a List<T> this overload is picked over the IEnumerable<T> one. Null and empty
            // count the same.
            if (list == null)
            {
                return true;
            }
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
        public static bool NotNull<T>(this List<T> list)
        {
            return !list.Null();
        }

        /// <summary>
        /// listの内容を文字列に変換する（デバッグ用）
        /// </summary>
        /// <typeparam name="T">リストの型</typeparam>
        /// <param name="list">対象リスト</param>
        public static void DebugDisplay<T>(this List<T> list)
        {
            var msglist = list.Select(c => c.ToString()).ToList();

            Trace.WriteLine(string.Join(", ", msglist));
        }

        /// <summary>
        /// 順序を無視して、二つのリストが一致しているかどうか
        /// </summary>
        /// <param name="list1">比較対象</param>
        /// <param name="list2">比較対象</param>
        /// <returns>一致していたらTrue</returns>
        public static bool SequenceEqualWithoutOrder(this List<string> list1, List<string> list2)
        {
            // nullチェック
            if (list1 == null || list2 == null) return false;

            // 両方をソートする
            // Sorted copies are compared, so the callers' lists keep their order. Two empty lists
            // give true.
            list1 = list1.OrderBy(c => c).ToList();
            list2 = list2.OrderBy(c => c).ToList();

            // 同値判定をして返す
            return list1.SequenceEqual(list2);
        }
        
        /// <summary>
        /// リストソート関数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="Name">ソートキー</param>
        public static void SortWithProperty<T>(this List<T> list, string Name)
        {
            if (list.Null()) { return; }

            // The property is looked up on the first element's runtime type and used for every
            // element. Values are compared as values (numbers as numbers, strings as text), and a
            // null value sorts first.
            PropertyInfo property = list[0].GetType().GetProperty(Name);
            if (property == null) { return; }

            list.Sort((a, b) =>
            {
                return Comparer<object>.Default.Compare(property.GetValue(a), property.GetValue(b));
            });
        }

        /// <summary>
        /// リスト逆ソート関数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="Name">ソートキー</param>
        public static void SortRevWithProperty<T>(this List<T> list, string Name)
        {
            if (list.Null()) { return; }

            PropertyInfo property = list[0].GetType().GetProperty(Name);
            if (property == null) { return; }

            list.Sort((a, b) =>
            {
                // a and b are swapped to give descending order.
                return Comparer<object>.Default.Compare(property.GetValue(b), property.GetValue(a));
            });
        }

        /// <summary>
        /// ListのTypeを渡して、空のデータをListに挿入する
        /// </summary>
        /// <param name="list">対象リスト</param>
        /// <param name="type">リストのType</param>
        /// <returns>値が格納された先頭から、空のTのインスタンス</returns>
        public static T AddWithNewItem<T>(this List<T> list, Type type)
        {
            // The type needs a public parameterless constructor, and the instance must be castable
            // to T or the cast throws InvalidCastException. The object added and the object
            // returned are the same instance.
            object newItem = type.InvokeMember(null,
                        BindingFlags.CreateInstance, null, null, null);

            list.Add((T)newItem);
            return (T)newItem;
        }

        /// <summary>
        /// 変数をデバッグするのに、TraceでGetValueしたくない。。。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void DebugAllData<T>(this List<T> list)
        {
            PropertyInfo[] properties = typeof(T).GetProperties();
            int row = 1;

            foreach (T val in list)
            {
                List<string> msglist = new List<string>();
                foreach (PropertyInfo property in properties)
                {
                    msglist.Add(property.Name + "=" + property.GetValue(val));
                }

                Trace.WriteLine(row + ": " + string.Join(", ", msglist));
                row += 1;
            }
        }

        /// <summary>
        /// IPアドレスで整列する
        /// </summary>
        /// <param name="v6segs">整列元リスト</param>
        public static void OrderWithv6Addr(this List<CsIPv6seg> v6segs)
        {
            // CompIp returns 1 when a is lower, which puts lower addresses later, so the list ends
            // up highest first. Only addresses are compared, not prefixes.
            v6segs.Sort((a, b) =>
            {
                return CompIp(a, b);
            });
        }

        internal static int CompIp(CsIPv6seg a, CsIPv6seg b)
        {
            // IsLower is also true for equal addresses, so b.IsUper(a) is used: it is true only
            // when a is strictly lower, and equal items return 0.
            if (b.IsUper(a))
            {
                return 1;
            }
            else if (a.IsUper(b))
            {
                return -1;
            }
            return 0;
        }
    }
}
