/*
 * Models one IPv4 network as a dotted address plus a prefix length, and derives every other value
 * from those two on each read. Each constructor checks its input with CheckIP and then stores the
 * address with its host bits cleared, so right after construction Addr is the network address. The
 * derived values work the same way: Addr becomes a 32-character binary string, the first Len bits
 * are kept, and the rest are filled with '0' or '1' before being read back as a number or as
 * dotted text. GetNextNetwork moves the same instance forward by one block of 2^(32 - Len)
 * addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonClass
{
    public class CSSeg
    {


        #region パブリック変数
        /// <summary>
        /// IPアドレスそのもの
        /// </summary>
        public string Addr { get; set; }

        /// <summary>
        /// サブネットマスク
        /// </summary>
        public int Len { get; set; }

        /// <summary>
        /// 10進数表現に変換されたNetwork
        /// </summary>
        public uint Net10 { get { return GetAddress10(); } }

        /// <summary>
        /// ネットワーク数を数えるときに、次のネットワークアドレスに進むステップ数
        /// </summary>
        public uint StepForNextNet
        {
            // Reads a '1' followed by 32 - Len zeros as binary, which gives the block size 2^(32 -
            // Len). For Len 24 the string is "100000000", which is 256.
            get { return Convert.ToUInt32("1".PadRight(33 - Len, '0'), 2); }
        }

        /// <summary>
        /// ネットワーク内の全アドレスのリストを返す
        /// </summary>
        /// <returns></returns>
        public List<string> IPlist
        {
            get
            {
                uint nw10 = GetAddress10();
                List<string> IPlist = new List<string>();

                for (uint i = 0; i < Math.Pow(2, 32 - Len); i++)
                {
                    string str = GetAddrFromUint(nw10 + i);
                    if (!str.isNull())
                    {
                        IPlist.Add(str);
                    }

                }
                return IPlist;
            }
        }

        /// <summary>
        /// NBアドレスを除いたリストを返す
        /// </summary>
        /// <returns></returns>
        public List<string> IPsWithoutNB
        {
            get
            {
                uint nw10 = GetAddress10();
                List<string> IPlist = new List<string>();
                // Starting at 1 and stopping one short of the block size skips the network and
                // broadcast addresses. A /30 yields two hosts, while /31 and /32 yield an empty
                // list because the upper bound is not above 1.
                for (uint i = 1; i < Math.Pow(2, 32 - Len) - 1; i++)
                {
                    string str = GetAddrFromUint(nw10 + i);
                    if (!str.isNull())
                    {
                        IPlist.Add(str);
                    }
                }
                return IPlist;
            }
        }

        /// <summary>
        /// ブロードキャストアドレスを返す
        /// </summary>
        /// <returns></returns>
        public string BroadCast
        {
            get
            {

                // Writes each octet as eight binary digits, so the joined string is 32 characters
                // long and a character position matches a prefix length.
                string tempAddr = string.Join("",
                    Addr.Split('.').Select(c => Convert.ToString(int.Parse(c), 2).PadLeft(8, '0')).ToArray());
                int[] spNetToGetBroadcast = tempAddr.Substring(0, Len).PadRight(32, '1').SplitWithNum(8).Select(c => Convert.ToInt32(c, 2))
                .ToArray();
                string strNetToGetBroadcast = string.Join(".", spNetToGetBroadcast);

                if (!CCF.CheckIsValidIPaddr(strNetToGetBroadcast))
                {
                    return null;
                }

                return strNetToGetBroadcast;
            }
        }

        /// <summary>
        /// 格納されているネットワーク、の最小値を返す
        /// </summary>
        public uint Min { get { return GetMin(); } }

        /// <summary>
        /// 格納されているネットワーク、の最大値を返す
        /// </summary>
        public uint Max { get { return GetMax(); } }

        /// <summary>
        /// サブネットマスク（プレフィックスから算出する）
        /// </summary>
        public string Subnet { get { return CCF.GetSubnetFromPrefix(Len); } }

        /// <summary>
        /// ワイルドカード
        /// </summary>
        public string WildCard { get { return GetWildCard(Len); } }
        #endregion

        #region IPv4に対応したパブリック変数
        /// <summary>
        /// ブロードキャストアドレスの説明文
        /// </summary>
        public static string Broad = Properties.Resources.GLN_Broadcast;

        /// <summary>
        /// ネットワークアドレスの説明文
        /// </summary>
        public static string Network = Properties.Resources.GLN_Network;
        #endregion

        /// <summary>
        /// 削除できるかどうか
        /// </summary>
        public bool CanDelete { get; set; }

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="Address">アドレス</param>
        /// <param name="Len">サブネットマスク</param>
        public CSSeg(string Address, int Len = 32)
        {

            if (!CheckIP(Address, Len))
            {
                throw new ArgumentOutOfRangeException();
            }

            this.Addr = GetNetworkAddress(Address, Len);
            this.Len = Len;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="Address">アドレス</param>
        /// <param name="Len">サブネットマスク</param>
        public CSSeg(string Address, string Len)
        {

            // The prefix text must parse as an int in 0..32 before int.Parse runs. Len is assigned
            // first because it is then passed as this.Len to GetNetworkAddress.
            if (!CheckIP(Address, Len))
            {
                throw new ArgumentOutOfRangeException();
            }

            this.Len = int.Parse(Len);
            this.Addr = GetNetworkAddress(Address, this.Len);
        }

        /// <summary>
        /// 10進数表記のネットワークから、作成する
        /// </summary>
        /// <param name="addr10">10進数で格納されているアドレス</param>
        /// <param name="Len">プレフィックス</param>
        public CSSeg(uint addr10, int Len)
        {
            string Address = GetAddrFromUint(addr10);

            if (!CheckIP(Address, Len))
            {
                throw new ArgumentOutOfRangeException();
            }

            this.Len = Len;
            this.Addr = GetNetworkAddress(Address, this.Len);
        }
        #endregion

        #region CheckIP
        /// <summary>
        /// IPアドレスの正常判定を行う
        /// </summary>
        /// <param name="Address">IPアドレス</param>
        /// <param name="Len">サブネットマスク</param>
        /// <returns></returns>
        public static bool CheckIP(string Address, int Len)
        {
            // IPアドレスの判定
            if (!CCF.CheckIsValidIPaddr(Address))
            {
                return false;
            }

            // プレフィックスの判定
            if (0 > Len || Len > 32)
            {
                // Both 0 and 32 are accepted, which are the limits Substring(0, Len) allows on the
                // 32-character binary string.
                return false;
            }

            return true;
        }

        /// <summary>
        /// IPアドレスの正常判定を行う
        /// </summary>
        /// <param name="Address">IPアドレス</param>
        /// <param name="Len">サブネットマスク</param>
        /// <returns></returns>
        public static bool CheckIP(string Address, string Len)
        {
            int work;

            // キャストの判定
            if (int.TryParse(Len, out work))
            {
                // Adds only the integer parse to the int overload, so a non-numeric prefix returns
                // false instead of throwing.
                if (CheckIP(Address, work))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// そのプロパティがそのネットワーク内かどうか
        /// [考え方] ネットワークを２進数に変換した結果の、ネットワーク部より上層を求め、その上層で下層を0埋めし、次に1埋めし、それぞれの10進数を出す。次に、チェック対象を２進数に変換し、10進数に変換されたそれぞれの値に収まるかどうかを判定する
        /// </summary>
        /// <param name="TargetIP">IPアドレス</param>
        /// <returns>True：ネットワーク内の場合,False：ネットワーク外の場合</returns>
        public bool CheckIPrange(string TargetIP)
        {
            // Converts a dotted address into its 32-character binary form, eight digits per octet.
            Func<string, string> toStr = (net) =>
            {
                string[] tempAddr2 =
                    net.Split('.').Select(c => Convert.ToString(int.Parse(c), 2).PadLeft(8, '0')).ToArray();
                return string.Join("", tempAddr2);
            };

            // Addr and Len have public setters, so they are checked again before Substring uses
            // Len. Any failed check returns false rather than throwing.
            if (!CCF.CheckIsValidIPaddr(Addr))
            {
                return false;
            }

            if (0 > Len || Len > 32)
            {
                return false;
            }

            if (!CCF.CheckIsValidIPaddr(TargetIP))
            {
                return false;
            }

            string network = toStr(Addr);
            string minBin = network.Substring(0, Len).PadRight(32, '0');
            string maxBin = network.Substring(0, Len).PadRight(32, '1');

            string TargetBin = toStr(TargetIP);

            uint minAddr = Convert.ToUInt32(minBin, 2);
            uint maxAddr = Convert.ToUInt32(maxBin, 2);
            uint tgtAddr = Convert.ToUInt32(TargetBin, 2);

            if (minAddr <= tgtAddr && tgtAddr <= maxAddr)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ネットワーク範囲内の比較を行う
        /// </summary>
        /// <param name="compIP">比較対象</param>
        /// <returns></returns>
        public bool Comp(CSSeg compIP)
        {
            if (compIP.Addr == this.Addr && compIP.Len == this.Len)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 10進数表記の数字を取得する　84∴　0x54　01010100
        /// </summary>
        /// <param name="Address">IPアドレス</param>
        /// <param name="Len">サブネット</param>
        /// <returns></returns>
        private uint GetAddress10(string Address, int Len)
        {
            // Throws ArgumentOutOfRangeException for an invalid address or prefix, where the
            // property getters return null or 0 instead. Net10, IPlist and GetNextNetwork all
            // reach this path.
            if (!CheckIP(Address, Len))
            {
                throw new ArgumentOutOfRangeException();
            }

            string[] tempAddr =
                Address.Split('.').Select(c => Convert.ToString(int.Parse(c), 2).PadLeft(8, '0')).ToArray();
            string spNetBinary = string.Join("", tempAddr).Substring(0, Len).PadRight(32, '0');

            return Convert.ToUInt32(spNetBinary, 2);

        }

        /// <summary>
        /// 10進数表記の数字を取得する
        /// </summary>
        /// <returns>IPアドレス</returns>
        private uint GetAddress10()
        {
            return GetAddress10(this.Addr, this.Len);
        }

        /// <summary>
        /// 10進数表記のネットワークから、アドレスを割り出す
        /// </summary>
        /// <param name="Net10">10進数で格納されているアドレス</param>
        /// <returns></returns>
        public string GetAddrFromUint(uint Net10)
        {
            List<string> wkAddr =
                Convert.ToString(Net10, 2).PadLeft(32, '0').SplitWithNum(8)
                    .Select(c => Convert.ToInt32(c, 2).ToString()).ToList();

            string tempAddr = string.Join(".", wkAddr.ToArray());
            if (!CCF.CheckIsValidIPaddr(tempAddr))
            {
                return null;
            }

            return tempAddr;
        }

        /// <summary>
        /// 次のネットワークアドレスに進める
        /// </summary>
        /// <returns></returns>
        public CSSeg GetNextNetwork()
        {
            this.Addr = GetAddrFromUint(this.Net10 + this.StepForNextNet);
            return this;
        }

        /// <summary>
        /// IPアドレスから、ネットワークアドレスを取得する
        /// </summary>
        /// <param name="Address">IPアドレス</param>
        /// <param name="Len">プレフィックス</param>
        /// <returns></returns>
        private string GetNetworkAddress(string Address, int Len)
        {
            if (!CheckIP(Address, Len))
            {
                throw new ArgumentOutOfRangeException();
            }

            string[] tempAddr =
                Address.Split('.').Select(c => Convert.ToString(int.Parse(c), 2).PadLeft(8, '0')).ToArray();

            // Clears the host bits as GetAddress10 does, but formats the result back as dotted
            // text; the constructors store this text as Addr.
            int[] wk =
                string.Join("", tempAddr).Substring(0, Len).PadRight(32, '0').SplitWithNum(8)
                    .Select(c => Convert.ToInt32(c, 2))
                    .ToArray();

            string tempAddr2 = string.Join(".", wk);
            if (!CCF.CheckIsValidIPaddr(tempAddr2))
            {
                return null;
            }

            return tempAddr2;
        }

        /// <summary>
        /// ネットワーク内の最小値を取り出す
        /// </summary>
        /// <returns></returns>
        private uint GetMin()
        {
            string networkBin = GetNetworkAddrToBinaryNumber();
            if (networkBin == null)
            {
                // An invalid Addr or Len gives 0 here instead of an exception.
                return 0;
            }

            return Convert.ToUInt32(networkBin.Substring(0, Len).PadRight(32, '0'), 2);
        }

        /// <summary>
        /// ネットワーク内の最大値を取り出す
        /// </summary>
        /// <returns></returns>
        private uint GetMax()
        {
            string networkBin = GetNetworkAddrToBinaryNumber();
            if (networkBin == null)
            {
                return 0;
            }

            return Convert.ToUInt32(networkBin.Substring(0, Len).PadRight(32, '1'), 2);
        }

        /// <summary>
        /// ネットワークアドレスを、２進数表記に変換する
        /// </summary>
        /// <returns></returns>
        private string GetNetworkAddrToBinaryNumber()
        {
            // Returns null for an invalid address or prefix, so GetMin and GetMax fall back to 0.
            if (!CCF.CheckIsValidIPaddr(Addr))
            {
                return null;
            }

            if (0 > Len || Len > 32)
            {
                return null;
            }

            string[] octetBins =
                Addr.Split('.').Select(c => Convert.ToString(int.Parse(c), 2).PadLeft(8, '0')).ToArray();
            return string.Join("", octetBins);
        }

        /// <summary>
        /// プレフィックスからワイルドカードを求める
        /// </summary>
        /// <param name="len">ネットワークアドレスのプレフィックス</param>
        /// <returns>ワイルドカード</returns>
        private string GetWildCard(int len)
        {
            if (0 > len || len > 32)
            {
                return null;
            }

            var wildCardOctets = "".PadLeft(len, '0').PadRight(32, '1').SplitWithNum(8).Select(c => Convert.ToInt32(c, 2)).ToList();

            return string.Join(".", wildCardOctets);
        }
    }
}
