/*
 * Text checks for IPv4 and IPv6 addresses, a conversion from prefix to subnet mask, and a factory
 * that returns null for invalid IPv6 input. The checks look only at the text: IPv4 needs four
 * decimal parts in byte range, and IPv6 needs hex blocks of one to four digits with at most one
 * "::". The mask conversion relies on SplitWithNum from ExtensionsString.
 */
using System;
using System.Globalization;
using System.Linq;

namespace CommonClass
{
    /// <summary>
    /// アドレスの判定・変換を行う共通関数
    /// </summary>
    public static class CCF
    {
        /// <summary>
        /// IPv4アドレス（10進数4ブロック、各0～255）かどうか
        /// </summary>
        /// <param name="address">IPアドレス</param>
        /// <returns>正しいIPv4アドレスの場合は、True</returns>
        public static bool CheckIsValidIPaddr(string address)
        {
            if (address == null)
            {
                return false;
            }

            string[] blocks = address.Split('.');
            byte work;
            // NumberStyles.None rejects signs and spaces, so "+1" fails, and byte limits each part
            // to 0–255; an empty part, as in "1..2.3", also fails.
            return blocks.Length == 4
                && blocks.All(c => byte.TryParse(c, NumberStyles.None, CultureInfo.InvariantCulture, out work));
        }

        /// <summary>
        /// IPv6アドレス（16進数1～4桁のブロックが8個、もしくは"::"1個と7個以下）かどうか
        /// </summary>
        /// <param name="address">IPv6アドレス</param>
        /// <returns>正しいIPv6アドレスの場合は、True</returns>
        public static bool CheckIsValidIPv6(string address)
        {
            if (address == null)
            {
                return false;
            }

            Func<string, bool> isBlock = (c) => 1 <= c.Length && c.Length <= 4 && c.All(Uri.IsHexDigit);

            int omitted = address.IndexOf("::", StringComparison.Ordinal);
            if (omitted == -1)
            {
                string[] blocks = address.Split(':');
                return blocks.Length == 8 && blocks.All(isBlock);
            }

            // "::"の前後を、それぞれブロックに分ける（"::"が2個以上ある場合は、後半に空のブロックが残るので不正）
            Func<string, string[]> toBlocks = (c) => c == "" ? new string[0] : c.Split(':');
            // For "::" alone, both sides are empty and give zero blocks, so the all-zero address
            // passes.
            string[] heads = toBlocks(address.Substring(0, omitted));
            string[] tails = toBlocks(address.Substring(omitted + 2));

            // At most seven blocks are allowed, because "::" must stand for at least one zero
            // block: "1:2:3:4:5:6:7::8" has eight and fails.
            return heads.Length + tails.Length <= 7 && heads.Concat(tails).All(isBlock);
        }

        /// <summary>
        /// プレフィックスからサブネットマスクを求める
        /// </summary>
        /// <param name="len">プレフィックス</param>
        /// <returns>サブネットマスク。0～32以外の場合は、null</returns>
        public static string GetSubnetFromPrefix(int len)
        {
            // Also keeps PadLeft away from a negative width, which throws, and keeps the bit
            // string at 32 characters.
            if (0 > len || len > 32)
            {
                return null;
            }

            return string.Join(".", "".PadLeft(len, '1').PadRight(32, '0').SplitWithNum(8).Select(c => Convert.ToInt32(c, 2)));
        }

        /// <summary>
        /// IPv6アドレスとプレフィックスから、CsIPv6segを作成する
        /// </summary>
        /// <param name="address">IPv6アドレス</param>
        /// <param name="prefix">IPv6プレフィックス</param>
        /// <returns>CsIPv6seg。使用できない値の場合は、null</returns>
        public static CsIPv6seg GetCSIPv6Seg(string address, string prefix)
        {
            if (!CsIPv6seg.CheckIP(address, prefix))
            {
                return null;
            }

            return new CsIPv6seg(address, prefix);
        }
    }
}
