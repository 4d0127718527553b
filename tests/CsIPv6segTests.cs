/*
 * xUnit tests for CsIPv6seg: its text forms, validation of address and prefix, the 128-character
 * binary strings, placement of "::", range and order checks, and next-network and host listing.
 * CheckIP and GetFullAddr are expected to agree on every address case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CommonClass
{
    /// <summary>
    /// CsIPv6seg（IPv6ネットワーク）のテスト
    /// </summary>
    public class CsIPv6segTests
    {
        [Fact]
        public void SegmentForms()
        {
            CsIPv6seg seg = new CsIPv6seg("2001:DB8::1:0:0:1", 64);
            Assert.Equal("2001:0db8:0000:0000:0001:0000:0000:0001", seg.FullAddr);
            Assert.Equal("2001:0db8:0000:0000:0000:0000:0000:0000", seg.Network);
            // Both zero runs here are two blocks long (blocks 3–4 and 6–7), and the first one
            // becomes "::".
            Assert.Equal("2001:db8::1:0:0:1", seg.ShortAddr);
            Assert.Equal("2001:db8::", seg.ShortNetwork);
            Assert.Equal("2001:0db8:0000:0000:ffff:ffff:ffff:ffff", seg.LastAddr);
            Assert.Equal("1:0:0:1", seg.InterfaceIP);
            Assert.Equal(64, new CsIPv6seg("2001:db8::", "64").Prefix);
        }

        /// <summary>
        /// A zone index, an embedded IPv4 part, a second "::", or eight explicit blocks next to
        /// "::" all count as invalid.
        /// </summary>
        [Theory]
        [InlineData("::", true)]
        [InlineData("::1", true)]
        [InlineData("2001:db8::", true)]
        [InlineData("2001:DB8::1", true)]
        [InlineData("1:2:3:4:5:6:7:ffff", true)]
        [InlineData(null, false)]
        [InlineData("", false)]
        [InlineData("1::2::3", false)]
        [InlineData(":::", false)]
        [InlineData("1:2:3:4:5:6:7", false)]
        [InlineData("1:2:3:4:5:6:7:8:9", false)]
        [InlineData("1:2:3:4:5:6:7::8", false)]
        [InlineData("12345::", false)]
        [InlineData("g::1", false)]
        [InlineData("fe80::1%eth0", false)]
        [InlineData("::ffff:1.2.3.4", false)]
        public void AddressRule(string address, bool valid)
        {
            Assert.Equal(valid, CsIPv6seg.CheckIP(address, "64"));
            Assert.Equal(valid, CsIPv6seg.GetFullAddr(address) != null);
        }

        [Fact]
        public void BadAddressOrPrefixIsRefused()
        {
            Assert.False(CsIPv6seg.CheckIP("::1", "129"));
            Assert.False(CsIPv6seg.CheckIP("::1", "x"));
            // Unlike CSSeg, a bad prefix or address given to the constructor gives
            // FormatException.
            Assert.Throws<FormatException>(() => new CsIPv6seg("2001:db8::1", 129));
            Assert.Throws<FormatException>(() => new CsIPv6seg("2001:db8::1", -1));
            Assert.Throws<FormatException>(() => new CsIPv6seg("2001:db8::g", "64"));
        }

        [Fact]
        public void TextAndBinaryForms()
        {
            Assert.Equal("2001:0db8:0000:0000:0000:0000:0000:0001", CsIPv6seg.GetFullAddr("2001:db8::1"));
            Assert.Equal("0000:0000:0000:0000:0000:0000:0000:0000", CsIPv6seg.GetFullAddr("::"));
            Assert.Null(CsIPv6seg.GetFullAddr("192.168.1.1"));

            string bin = CsIPv6seg.GetBinAddr("2001:db8::a:1");
            // Sixteen bits per block, most significant first: 2001 is 0010000000000001, db8 is
            // 0000110110111000, the four zero blocks give 64 zeros, then a and 1 follow.
            Assert.Equal("00100000000000010000110110111000" + new string('0', 64) + "0000000000001010" + "0000000000000001", bin);
            Assert.Equal("2001:0db8:0000:0000:0000:0000:000a:0001", CsIPv6seg.GetBinToLongv6Address(bin));
            Assert.Equal("2001:db8::a:1", CsIPv6seg.GetBinToShortenv6Address(bin));
            Assert.Throws<ArgumentException>(() => CsIPv6seg.GetBinToShortenv6Address("01"));
        }

        [Fact]
        public void ZeroRunAtTheStartIsShortenedToDoubleColon()
        {
            Assert.Equal("::1", new CsIPv6seg("::1", 128).ShortAddr);
            Assert.Equal("::", new CsIPv6seg("::", 0).ShortAddr);
            // ::1:2 at /112 keeps the top 112 bits and clears the last block to 0, so the network
            // is ::1:0.
            Assert.Equal("::1:0", new CsIPv6seg("::1:2", 112).ShortNetwork);
            Assert.Equal("::", CsIPv6seg.GetBinToShortenv6Address(new string('0', 128)));
        }

        [Fact]
        public void InterfaceId()
        {
            Assert.Equal("ab", new CsIPv6seg("2001:db8::ab", 64).InterfaceIP);
            Assert.Equal("0", new CsIPv6seg("2001:db8::", 64).InterfaceIP);
            // InterfaceIP covers only the bits after the prefix, printed without leading zeros and
            // without "::" (as in 1:0:0:1); at /128 nothing is left, and an all-zero part prints
            // as "0".
            Assert.Equal("0", new CsIPv6seg("2001:db8::1", 128).InterfaceIP);
        }

        [Fact]
        public void RangeAndOrder()
        {
            CsIPv6seg seg = new CsIPv6seg("2001:db8::", 32);
            Assert.True(seg.IsInRange(new CsIPv6seg("2001:db8:ffff::1", 128)));
            Assert.True(seg.IsInRange(new CsIPv6seg("2001:db8::", 128)));
            Assert.True(seg.IsInRange(new CsIPv6seg("2001:db8:ffff:ffff:ffff:ffff:ffff:ffff", 128)));
            Assert.False(seg.IsInRange(new CsIPv6seg("2001:db9::", 128)));
            Assert.False(seg.IsInRange(new CsIPv6seg("2001:db7:ffff::", 128)));

            CsIPv6seg low = new CsIPv6seg("::1", 128);
            CsIPv6seg high = new CsIPv6seg("::2", 64);
            // The result follows the addresses, ::1 < ::2, not the networks, since ::2/64 has
            // network ::, which is below ::1.
            Assert.True(low.IsLower(high));
            Assert.False(low.IsUper(high));
            Assert.True(high.IsUper(low));

            List<CsIPv6seg> list = new[] { "1::2", "1::3", "1::1" }.Select(c => new CsIPv6seg(c, 128)).ToList();
            // Sorts the list in place, highest address first.
            list.OrderWithv6Addr();
            Assert.Equal(new[] { "1::3", "1::2", "1::1" }, list.Select(c => c.ShortAddr));
        }

        [Fact]
        public void NextNetworkAndHostAddresses()
        {
            // A /32 step adds one at bit 32, turning 2001:0db8 into 2001:0db9, and keeps the
            // prefix.
            CsIPv6seg next = new CsIPv6seg("2001:db8::1", 32).GetNextNetwork();
            Assert.Equal("2001:db9::", next.ShortNetwork);
            Assert.Equal(32, next.Prefix);
            Assert.Equal(CsIPv6seg.GetFullAddr("::"), new CsIPv6seg("::1", 0).GetNextNetwork().Network);

            CsIPv6seg seg = new CsIPv6seg("2001:db8::2", 126);
            // The /126 block runs from 2001:db8:: to 2001:db8::3; the host list, held as binary
            // strings, leaves out both ends, and a /127 has none left.
            Assert.Equal(new[] { "2001:db8::1", "2001:db8::2" }, seg.v6IPsWithoutNB.Select(CsIPv6seg.GetBinToShortenv6Address));
            Assert.Empty(new CsIPv6seg("2001:db8::2", 127).v6IPsWithoutNB);
            // Take(2) keeps the test from walking all 2^64 − 2 hosts of a /64.
            Assert.Equal(new[] { "2001:db8::1", "2001:db8::2" },
                new CsIPv6seg("2001:db8::", 64).v6IPsWithoutNB.Take(2).Select(CsIPv6seg.GetBinToShortenv6Address));

            Assert.Equal(CsIPv6seg.GetBinAddr("2001:db8::"), seg.MinBinAddr);
            Assert.Equal(CsIPv6seg.GetBinAddr("2001:db8::3"), seg.MaxBinAddr);
            // Min is the network, Max the last address and Next the one after it, all as binary
            // strings.
            Assert.Equal(CsIPv6seg.GetBinAddr("2001:db8::4"), seg.NextBinAddr);
        }
    }
}
