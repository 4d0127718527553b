/*
 * Models one IPv6 address with a prefix length. It keeps the expanded eight-group text FullAddr,
 * the prefix text PrefixStr, and a private 128-character binary string BinAddr built once in the
 * constructor. The network, last address, shortened forms, interface ID and bit bounds all come
 * from BinAddr by keeping the first Prefix bits and filling the rest, and each is cached in a
 * private field on first read. The caches stay consistent because FullAddr and PrefixStr have
 * private setters and BinAddr is assigned only in the constructors. Static helpers convert between
 * compressed text, full text and binary, and comparisons run digit by digit on equal-length
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonClass
{
    /// <summary>
    /// IPv6アドレスを、フォルダツリーの一つの要素とする、クラス
    /// 比較実装 ※文字列比較なので、同数(128文字)同士のみ使用可能
    /// </summary>
    public class CsIPv6seg
    {

        /// <summary>
        /// IPv6アドレス
        /// </summary>
        public string FullAddr { get; private set; }

        /// <summary>
        /// IPv6プレフィックス
        /// </summary>
        public string PrefixStr { get; private set; }

        /// <summary>
        /// IPv6プレフィックス
        /// </summary>
        public int Prefix { get { return PrefixStr.ParseEx(-1); } }

        /// <summary>
        /// 格納されているネットワーク、の最後のアドレス文字列
        /// </summary>
        public string LastAddr { get { return this.GetLastAddr(); } }

        /// <summary>
        /// 格納されているIPv6アドレス、の省略アドレス文字列
        /// </summary>
        public string ShortAddr { get { return this.GetShortenAddr(); } }

        /// <summary>
        /// 格納されているネットワーク、の省略アドレス文字列
        /// </summary>
        public string ShortNetwork { get { return this.GetShortenNetwork(); } }

        /// <summary>
        /// 格納されているネットワーク、の完全アドレス文字列
        /// </summary>
        public string Network { get { return this.GetNetwork(); } }

        /// <summary>
        /// 削除可能かどうか
        /// </summary>
        public bool CanDelete { get; set; }

        /// <summary>
        /// インターフェースID
        /// </summary>
        public string InterfaceIP { get { return this.GetInterfaceIP(); } }

        /// <summary>
        /// バイナリ表示された、最小アドレス
        /// </summary>
        public string MinBinAddr { get { return this.GetMinBinAddr(); } }

        /// <summary>
        /// バイナリ表示された、最大アドレス
        /// </summary>
        public string MaxBinAddr { get { return this.GetMaxBinAddr(); } }

        /// <summary>
        /// バイナリ表示された、次のアドレス
        /// </summary>
        public string NextBinAddr { get { return this.GetNextBinAddr(); } }

        /// <summary>
        /// ネットワークアドレス、ブロードキャストアドレスを省いた、IPv6アドレス、のIEnumerable
        /// </summary>
        public IEnumerable<string> v6IPsWithoutNB { get { return this.Getv6IPsWithoutNB(); } }

        /// <summary>
        /// Each underscore field caches one getter's result; null means it has not been computed
        /// yet.
        /// </summary>
        private string _LastAddr;
        private string _ShortAddr;
        private string _ShortNetwork;
        private string _Network;
        private string _InterfaceIP;
        /// <summary>
        /// 128 '0'/'1' characters for FullAddr, set only in the constructors; every derived value
        /// starts from it.
        /// </summary>
        private string BinAddr;
        private string _MinBinAddr;
        private string _MaxBinAddr;
        private string _NextBinAddr;

        /// <summary>
        /// IPv6アドレスからフルアドレスを求める
        /// </summary>
        /// <param name="rawData">throughの処理の時は、前に確認されているIPアドレスを入れておく</param>
        /// <returns>IPv6アドレス。不正な値(=IPv4や普通の文字列)の場合は、nullを返す</returns>
        public static string GetFullAddr(string rawData)
        {

            // Returns null for input that CCF.CheckIsValidIPv6 rejects. Otherwise "::" is expanded
            // and each group is left-padded to four hex digits, so "2001:db8::1" becomes
            // "2001:0db8:0000:0000:0000:0000:0000:0001".
            if (!CCF.CheckIsValidIPv6(rawData))
            {
                return null;
            }

            string[] temp = GetFullBlock(rawData).Split(':');
            for (int i = 0; i < temp.Length; i++)
            {

                temp[i] = temp[i].PadLeft(4, '0');
            }

            return string.Join(":", temp);
        }

        /// <summary>
        /// IPv6アドレスから、バイナリ表記を求める
        /// </summary>
        /// <param name="v6address">【前提】IPv6アドレス</param>
        /// <returns>バイナリ表記の文字列</returns>
        public static string GetBinAddr(string v6address)
        {
            // The input must be valid: GetFullAddr returns null otherwise, and this Split would
            // throw. Each of the eight groups becomes 16 binary digits, giving 128 characters.
            string[] fullIPsplit = GetFullAddr(v6address).Split(':');
            string Bin = "";
            foreach (string r in fullIPsplit)
            {
                
                Bin += Convert.ToString(Convert.ToInt32(r, 16), 2).PadLeft(16, '0');
            }

            return Bin;
        }

        /// <summary>
        /// 128文字の2進数に変換済みのアドレスを、省略表記のIPv6アドレスに変換する
        /// </summary>
        /// <param name="binAddr">2進数表記のIPv6アドレス【前提1】ちゃんとIPvアドレス、である必要がある 【前提2】128文字の数字のみの文字列である必要がある</param>
        /// <returns>IPv6アドレス省略表記（バリデーションチェックはしない）</returns>
        public static string GetBinToShortenv6Address(string binAddr)
        {
            // Checks only the length. The bits are expanded to full text, then the longest
            // zero-group run is compressed, then leading zeros are dropped.
            if (binAddr.Length != 128)
            {
                throw new ArgumentException();
            }

            return GetOmittedAddress(GetShortenBlock(GetBinToLongv6Address(binAddr)));
        }

        /// <summary>
        /// 128文字の2進数に変換済みのアドレスを、IPv6アドレスの完全表記に変換する
        /// </summary>
        /// <param name="binAddr">2進数表記のIPv6アドレス【前提1】ちゃんとIPvアドレス、である必要がある 【前提2】128文字の数字のみの文字列である必要がある</param>
        /// <returns>IPv6アドレス完全表記（バリデーションチェックはしない）</returns>
        public static string GetBinToLongv6Address(string binAddr)
        {
            if (binAddr.Length != 128)
            {
                throw new ArgumentException();
            }
            
            List<string> blockstrs = new List<string>();
            for (int i = 0; i < binAddr.Length; i += 16)
            {
                // Writes each 4-bit nibble as its own hex digit, so leading zeros stay and every
                // group has four characters: the bits of 0x0db8 give "0db8".
                blockstrs.Add(Convert.ToString(Convert.ToInt32(binAddr.Substring(i, 4), 2), 16)
                    + Convert.ToString(Convert.ToInt32(binAddr.Substring(i + 4, 4), 2), 16)
                    + Convert.ToString(Convert.ToInt32(binAddr.Substring(i + 8, 4), 2), 16)
                    + Convert.ToString(Convert.ToInt32(binAddr.Substring(i + 12, 4), 2), 16));
            }

            return string.Join(":", blockstrs);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ipv6Addr">IPv6アドレス</param>
        /// <param name="ipv6Prefix">IPv6プレフィックスを、文字列で指定</param>
        public CsIPv6seg(string ipv6Addr, string ipv6Prefix)
        {
            // Throws FormatException for a bad address or a prefix outside 0..128. The address is
            // lowercased before expansion, and PrefixStr is stored exactly as passed.
            if (!CheckIP(ipv6Addr, ipv6Prefix))
            {
                throw new FormatException();
            }

            FullAddr = GetFullAddr(ipv6Addr.ToLower());
            PrefixStr = ipv6Prefix;

            BinAddr = GetBinAddr(FullAddr);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ipv6Addr">IPv6アドレス</param>
        /// <param name="ipv6Prefix">IPv6プレフィックスを、int値で指定</param>
        public CsIPv6seg(string ipv6Addr, int ipv6Prefix)
        {

            // Same as the string overload, except the prefix is converted to text first and the
            // lowercased address is what gets validated.
            var ipv6PrefixStr = ipv6Prefix.ToString();

            if (!CheckIP(ipv6Addr.ToLower(), ipv6PrefixStr))
            {
                throw new FormatException();
            }

            FullAddr = GetFullAddr(ipv6Addr.ToLower());
            PrefixStr = ipv6PrefixStr;

            BinAddr = GetBinAddr(FullAddr);
        }

        /// <summary>
        /// 使用可能なIPv6アドレス、プレフィックスかどうか
        /// </summary>
        /// <param name="ipv6Addr">IPv6アドレス</param>
        /// <param name="ipv6Prefix">IPv6プレフィックス</param>
        /// <returns>使用可能な場合は、True</returns>
        public static bool CheckIP(string ipv6Addr, string ipv6Prefix)
        {

            if (!CCF.CheckIsValidIPv6(ipv6Addr))
            {
                return false;
            }

            // The value from ParseEx(-1) must lie in 0..128. Both ends are allowed, which are the
            // limits Substring(0, Prefix) accepts on BinAddr.
            if (0 > ipv6Prefix.ParseEx(-1) || ipv6Prefix.ParseEx(-1) > 128)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// IPv6アドレスが、範囲内に含まれるか、
        /// </summary>
        /// <param name="v6seg">比較対象</param>
        /// <returns>含まれる場合は、True</returns>
        public bool IsInRange(CsIPv6seg v6seg)
        {
            // BinAddr is a string, so the IEnumerable Null extension applies and is true for null
            // or empty.
            if (BinAddr.Null())
            {
                return false;
            }

            // reqMin becomes true once the target is known to be at or above MinBinAddr, and
            // reqMax once it is at or below MaxBinAddr. Null means the bits seen so far are equal,
            // so that side is still undecided.
            bool? reqMin = null;
            bool? reqMax = null;

            if (MinBinAddr == v6seg.BinAddr)
            {
                reqMin = true;
            }
            if (MaxBinAddr == v6seg.BinAddr)
            {
                reqMax = true;
            }

            // Compares from the most significant bit, and the first differing bit decides each
            // side. With this = 2001:db8::/32 and target 2001:db9::1, at bit 31 the target has 1
            // while both the minimum and maximum have 0, so the result is false. Only this
            // segment's prefix is used.
            for (int i = 0; i < v6seg.BinAddr.Length; i++)
            {
                if (reqMin == null)
                {
                    if (MinBinAddr.Substring(i, 1).ParseEx(-1) > v6seg.BinAddr.Substring(i, 1).ParseEx(-1))
                    {
                        return false;
                    }
                    else if (MinBinAddr.Substring(i, 1).ParseEx(-1) < v6seg.BinAddr.Substring(i, 1).ParseEx(-1))
                    {
                        reqMin = true;
                    }
                }

                if (reqMax == null)
                {
                    if (MaxBinAddr.Substring(i, 1).ParseEx(-1) < v6seg.BinAddr.Substring(i, 1).ParseEx(-1))
                    {
                        return false;
                    }
                    else if (MaxBinAddr.Substring(i, 1).ParseEx(-1) > v6seg.BinAddr.Substring(i, 1).ParseEx(-1))
                    {
                        reqMax = true;
                    }
                }

                // Sits after both comparisons so that cases decided before the loop, such as a
                // /128 compared with its own address, return on the first bit.
                if (reqMin == true && reqMax == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 自分がv6segより下かどうか
        /// </summary>
        /// <param name="v6seg">比較対象</param>
        /// <returns>比較対象が大きい場合はTrue</returns>
        public bool IsLower(CsIPv6seg v6seg)
        {
            // Compares the 32 hex digits of both full addresses from the left and ignores
            // prefixes. Equal addresses fall through to true, so this means lower or equal.
            string CompBase = this.FullAddr.Replace(":", "");
            string CompTarget = v6seg.FullAddr.Replace(":", "");
            for (int i = 0; i < CompBase.Length; i++)
            {
                long baseDigit = Convert.ToInt64(CompBase.Substring(i, 1), 16);
                long targetDigit = Convert.ToInt64(CompTarget.Substring(i, 1), 16);

                if (baseDigit > targetDigit)
                {
                    return false;
                }
                else if (baseDigit < targetDigit)
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// 自分がv6segより上かどうか
        /// </summary>
        /// <param name="v6seg">比較対象</param>
        /// <returns>比較対象が小さい場合はTrue</returns>
        public bool IsUper(CsIPv6seg v6seg)
        {
            // Being the negation of IsLower, this is true only when this address is strictly
            // greater; equal addresses give false.
            return !this.IsLower(v6seg);
        }
        
        /// <summary>
        /// 次のネットワークのIPv6アドレスを返す
        /// </summary>
        /// <returns>次のネットワークのCsIPv6seg</returns>
        public CsIPv6seg GetNextNetwork()
        {
            // NextBinAddr is MaxBinAddr plus one; GetAddrCommon keeps its first Prefix bits and
            // zero-fills the rest, and the new object keeps PrefixStr. For 2001:db8::/32 the
            // result is 2001:db9::/32. This instance is left unchanged, and a null from
            // CCF.GetCSIPv6Seg becomes an Exception.
            CsIPv6seg rObj = CCF.GetCSIPv6Seg(GetAddrCommon('0', NextBinAddr), PrefixStr);
            if (rObj == null)
            {
                throw new Exception();
            }

            return rObj;
        }

        /// <summary>
        /// "::"が途中にある場合、0000で埋める
        /// 次に、全体を8ブロックに整える
        /// </summary>
        /// <param name="rawData">文字列のIPv6</param>
        /// <returns>IPv6の文字列表記を8ブロックにした（省略無し）もの</returns>
        private static string GetFullBlock(string rawData)
        {

            bool isLastBlank = false;
            //"::"が無い場合は、そのまま返す
            if (!rawData.Contains("::"))
            {
                return rawData;
            }

            //末尾に空白がある場合の判定
            if (rawData.Right(2) == "::")
            {
                isLastBlank = true;
            }

            //ブロック数を求める
            int blockCount = 0;
            if (isLastBlank)
            {
                // The colon count minus one (minus two when the text ends in "::") is how many
                // groups are written. The loop below adds 7 minus that many zero groups: for
                // "fe80::" the count is 0, so seven are added.
                blockCount = rawData.Length - rawData.Replace(":", "").Length - 2;
            }
            else
            {
                blockCount = rawData.Length - rawData.Replace(":", "").Length - 1;
            }

            string tempStr = "";
            // For "2001:db8::1" the three colons give blockCount 2, so five ":0000" groups are
            // built.
            for (int i = 0; i < 7 - blockCount; i++)
            {
                tempStr += ":0000";

            }

            //末尾が空白じゃない場合は、ここで：を足す
            if (!isLastBlank)
            {
                // A gap that is not at the end needs a closing colon to join the next group. For a
                // leading "::1" the result starts with ':', which leaves an empty first group that
                // GetFullAddr pads to "0000".
                tempStr += ":";

            }

            //:: => :0000:0000:0000にして返す
            return rawData.Replace("::", tempStr);
        }

        /// <summary>
        /// ネットワークアドレスを求める
        /// </summary>
        /// <returns></returns>
        private string GetNetwork()
        {
            // Keeps the prefix bits and sets the rest to '0', in full form; computed once.
            if (_Network == null)
            {
                _Network = this.GetAddrCommon('0');
            }

            return _Network;
        }

        /// <summary>
        /// ネットワークの最後のアドレスを求める
        /// </summary>
        /// <returns></returns>
        private string GetLastAddr()
        {

            if (_LastAddr == null)
            {
                // Keeps the prefix bits and sets the rest to '1'. 2001:db8::/32 gives
                // 2001:0db8:ffff:ffff:ffff:ffff:ffff:ffff.
                _LastAddr = this.GetAddrCommon('1');
            }
            return _LastAddr;
        }

        /// <summary>
        /// 対象アドレスの最小値、もしくは最大値を求める
        /// </summary>
        /// <param name="padChar"></param>
        /// <param name="binAddress">（最小値・最大値を求める場合は、このアドレスを使わないこと。それ以外でこのアドレスを使う場合は、２進表記のアドレスを渡すこと。この場合padcharは無視して、addressの値で整形する）</param>
        /// <returns></returns>
        private string GetAddrCommon(char padChar, string binAddress = null)
        {

            string BinNetwork = null;
            // Both branches fill the bits after Prefix with padChar; a supplied binAddress only
            // replaces BinAddr as the source of the prefix bits. The 128 bits are then written as
            // eight four-digit hex groups.
            if (binAddress == null)
            {

                BinNetwork = BinAddr.Substring(0, Prefix).PadRight(128, padChar);
            }
            else
            {

                BinNetwork = binAddress.Substring(0, Prefix).PadRight(128, padChar);

            }
            List<string> strs = new List<string>();


            foreach (string r in BinNetwork.SplitWithNum(16))
            {
                strs.Add(Convert.ToString(Convert.ToInt32(r, 2), 16).PadLeft(4, '0'));
            }

            return string.Join(":", strs);
        }

        /// <summary>
        /// 省略したIPv6アドレスを求める
        /// </summary>
        /// <returns></returns>
        private string GetShortenAddr()
        {

            if (_ShortAddr == null)
            {
                // Compresses the longest zero run first, then trims leading zeros.
                // "2001:0db8:0000:0000:0000:0000:0000:0001" becomes "2001:0db8::0001" and then
                // "2001:db8::1".
                string tempAddr = GetShortenBlock(FullAddr);

                _ShortAddr = GetOmittedAddress(tempAddr);
            }
            return _ShortAddr;
        }

        /// <summary>
        /// 各ブロックの先頭の0を省いた文字列を返す
        /// </summary>
        /// <param name="fullBlockStr"></param>
        /// <returns></returns>
        private static string GetOmittedAddress(string fullBlockStr)
        {
            string[] blocks = fullBlockStr.Split(':');


            for (int i = 0; i < blocks.Count(); i++)
            {
                // Checks "0000" first so a zero group stays "0" rather than trimming to nothing.
                // The empty group left by "::" fails NotNull and stays empty, which keeps the
                // double colon.
                if (blocks[i] == "0000")
                {
                    blocks[i] = "0";
                }
                else if (blocks[i].NotNull())
                {
                    blocks[i] = blocks[i].TrimStart('0');
                }
            }
            return string.Join(":", blocks);
        }

        /// <summary>
        /// 省略したv6ネットワークを求める
        /// </summary>
        /// <returns></returns>
        private string GetShortenNetwork()
        {

            if (_ShortNetwork == null)
            {

                // Network is the cached full network address, so this compresses it the same way
                // ShortAddr compresses FullAddr.
                string tempAddr = GetShortenBlock(Network);

                _ShortNetwork = GetOmittedAddress(tempAddr);
            }
            return _ShortNetwork;
        }

        /// <summary>
        /// IPv6アドレスを省略したものを求める
        /// </summary>
        /// <param name="fullAddr">省略前IPアドレス</param>
        /// <returns>省略されたIPv6アドレス</returns>
        private static string GetShortenBlock(string fullAddr)
        {
            // runCount is the length of the current run of "0000" groups (-1 when not in a run).
            // maxCount is the longest run closed so far.
            string[] blocks = fullAddr.Split(':');

            bool runEndsAddress = false;
            int runCount = -1;
            int maxCount = -1;
            for (int i = 0; i < blocks.Count(); i++)
            {
                if (blocks[i] == "0000")
                {
                    if (runCount == -1)
                    {

                        runCount = 1;
                    }
                    else
                    {

                        runCount++;
                    }
                }
                else
                {
                    // A run is recorded when a non-zero group closes it. The strict < keeps the
                    // first of several equally long runs, and a single "0000" group counts as a
                    // run of one.
                    if (maxCount < runCount)
                    {
                        maxCount = runCount;
                    }
                    runCount = -1;
                }
            }

            // A run that reaches the last group is only closed here. runEndsAddress marks that the
            // longest run ends the address.
            if (maxCount < runCount)
            {
                maxCount = runCount;
                runEndsAddress = true;
            }

            string shortenAddr = "";
            if (maxCount != -1)
            {
                // Repeating "0000:" gives the text of the run with a colon after each group.
                // Example: the run of five in "2001:0db8:0000:0000:0000:0000:0000:0001" is
                // replaced by ":", giving "2001:0db8::0001". A run that starts the address has no
                // colon before it, so it is replaced by "::", giving "::0001" or "::".
                string ShortenBase = "0000:".Repeat(maxCount);

                if (runEndsAddress)
                {

                    //正規表現を使うので、:を削っておく
                    ShortenBase = ShortenBase.TrimEnd(':');
                }
                // The pattern holds only hex digits and colons, and count 1 replaces only the
                // first match. A run that ends the address keeps the colon before it, so
                // "fe80:0000:0000:0000:0000:0000:0000:0000" becomes "fe80::".
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(ShortenBase);
                shortenAddr = r.Replace(fullAddr, fullAddr.StartsWith(ShortenBase) ? "::" : ":", 1);
            }
            else
            {

                //最長連続ブロックが無い場合は、そのまま
                shortenAddr = fullAddr;
            }

            return shortenAddr;
        }
        
        /// <summary>
        /// インターフェースIDを求める
        /// </summary>
        /// <returns></returns>
        private string GetInterfaceIP()
        {

            if (_InterfaceIP == null)
            {

                // Takes the bits after Prefix with leading zeros removed, so no leading zero
                // groups are shown. All-zero (or no) bits leave "0".
                string BinInterface = BinAddr.Substring(Prefix).TrimStart('0').PadLeft(1, '0');
                // Up to 16 bits fit in one group, written as hex without padding; a /64 address
                // ending in ::1 gives "1".
                if (BinInterface.Length <= 16)
                {
                    _InterfaceIP = Convert.ToString(Convert.ToInt32(BinInterface, 2), 16);
                }
                else
                {
                    // Longer values are cut by SplitWithNumRev(16), and the pieces are reversed
                    // before each is written as unpadded hex and joined with ':'.
                    List<string> interfaceBlocks = BinInterface.SplitWithNumRev(16);
                    interfaceBlocks.Reverse();
                    _InterfaceIP = string.Join(":", interfaceBlocks.Select(c => Convert.ToString(Convert.ToInt32(c, 2), 16)));
                }
            }
            return _InterfaceIP;
        }

        /// <summary>
        /// ネットワークアドレスとブロードキャストアドレスを省いた、IPv6アドレスを返す
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> Getv6IPsWithoutNB()
        {

            // Lazy iterator: each address is built only when the caller requests it, so nothing is
            // stored, but a /64 would yield 2^64 - 2 items.
            var binNetwork = BinAddr.Substring(0, Prefix).PadRight(128, '0');
            var binLastAddr = BinAddr.Substring(0, Prefix).PadRight(128, '1');

            // Adds one to the binary string: trailing '1's become '0' and the lowest '0' becomes
            // '1'. It is only called while binNetwork differs from binLastAddr, so a '0' is always
            // found.
            string CreateNext()
            {
                char[] wk = binNetwork.ToCharArray();
                for (int i = wk.Length - 1; i >= 0; i--)
                {
                    if (wk[i] == '0')
                    {
                        wk[i] = '1';
                        return new string(wk);
                    }
                    wk[i] = '0';
                }
                return new string(wk);
            }

            // Yields 128-character binary strings, not hex text. When the incremented value
            // reaches binLastAddr it stops without yielding it, so a /126 yields the two middle
            // addresses, a /127 yields none, and a /128 never enters the loop.
            while (binLastAddr != binNetwork)
            {
                binNetwork = CreateNext();

                if (binLastAddr == binNetwork)
                {

                    yield break;
                }

                yield return binNetwork;
            }

        }

        /// <summary>
        /// 2進数の最小値を求める
        /// </summary>
        /// <returns></returns>
        private string GetMinBinAddr()
        {
            if (_MinBinAddr == null)
            {

                // Prefix bits of BinAddr followed by '0's: the lowest address in binary, cached.
                _MinBinAddr = BinAddr.Substring(0, Prefix).PadRight(128, '0');
            }

            return _MinBinAddr;
        }
        /// <summary>
        /// 2進数の最大値を求める
        /// </summary>
        /// <returns></returns>
        private string GetMaxBinAddr()
        {
            if (_MaxBinAddr == null)
            {

                // Prefix bits followed by '1's: the highest address in binary, cached; IsInRange
                // and GetNextBinAddr read it.
                _MaxBinAddr = BinAddr.Substring(0, Prefix).PadRight(128, '1');
            }

            return _MaxBinAddr;
        }

        /// <summary>
        /// 次のネットワークのv6アドレスを（v6アドレス）を求める
        /// </summary>
        /// <returns></returns>
        private string GetNextBinAddr()
        {
            if (_NextBinAddr == null)
            {
                // Adds one to MaxBinAddr: trailing '1's become '0' and the lowest '0' becomes '1',
                // giving the first address after this network. When every bit is 1, as with prefix
                // 0, every bit becomes 0.
                char[] wk = MaxBinAddr.ToCharArray();
                for (int i = wk.Length - 1; i >= 0; i--)
                {
                    if (wk[i] == '0')
                    {
                        wk[i] = '1';
                        break;
                    }
                    else
                    {
                        wk[i] = '0';
                    }
                }
                _NextBinAddr = string.Join("", wk);
            }

            return _NextBinAddr;
        }
    }
}
