namespace CommonClass
{
    /// <summary>
    /// クラスのメソッド拡張を行うときはここに実装する。
    /// ちなみに、拡張メソッドでも、staticメソッドじゃないメソッドを呼び出すこともできる。
    /// </summary>
    public static class ExtensionsObject
    {

        /// <summary>
        /// NULLか、もしくは""を検出する
        /// </summary>
        /// <param name="obj">文字列として変換できるもの</param>
        /// <returns>TRUE：検出　FALSE：非検出</returns>
        public static bool isNull(this object obj)
        {
            // Anything whose ToString() is null or empty counts, not just null and "".
            if (string.IsNullOrEmpty(obj?.ToString()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// NULLでも""でもないかどうか
        /// </summary>
        /// <param name="obj">文字列として変換できるもの</param>
        /// <returns>TRUE：NULLでも""でもない　FALSE：NULLか""</returns>
        public static bool isNotNull(this object obj)
        {
            return !obj.isNull();
        }
    }

}
