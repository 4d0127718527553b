/*
 * xUnit tests for CSSeg: masking by the constructors, refusal of bad input, the figures of a /26,
 * host lists, range checks and comparison, in-place moves to the next network, and the label
 * texts.
 */
using System;
using Xunit;

namespace CommonClass
{
    /// <summary>
    /// CSSeg（IPv4ネットワーク）のテスト
    /// </summary>
    public class CSSegTests
    {
        [Fact]
        public void ConstructorsClearHostBits()
        {
            // Each constructor taking a prefix clears the host bits, while the address-only
            // constructor at the end keeps the address as given.
            Assert.Equal("192.168.1.0", new CSSeg("192.168.1.77", 24).Addr);
            Assert.Equal("192.168.1.0", new CSSeg("192.168.1.77", "24").Addr);
            Assert.Equal("192.168.1.0", new CSSeg(3232235853u, 24).Addr);
            Assert.Equal("192.168.1.77", new CSSeg("192.168.1.77").Addr);
        }

        [Theory]
        [InlineData(null, "24")]
        [InlineData("", "24")]
        [InlineData("1.2.3", "24")]
        [InlineData("1.2.3.4.5", "24")]
        [InlineData("256.1.1.1", "24")]
        [InlineData("a.b.c.d", "24")]
        [InlineData("+1.2.3.4", "24")]
        [InlineData("192.168.1.1", "33")]
        [InlineData("192.168.1.1", "-1")]
        [InlineData("192.168.1.1", "x")]
        public void BadAddressOrPrefixIsRefused(string address, string len)
        {
            Assert.False(CSSeg.CheckIP(address, len));
            // CheckIP and the constructor must refuse the same inputs, the constructor by throwing
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new CSSeg(address, len));
        }

        [Fact]
        public void Figures()
        {
            // Worked /26: 26 ones give mask .192 and wildcard .63; 77 masked with 192 is 64, and
            // 64 + 63 = 127 is the broadcast; Max − Min = 63, and the step is 2^(32−26) = 64.
            CSSeg seg = new CSSeg("10.0.0.77", 26);
            Assert.Equal("10.0.0.64", seg.Addr);
            Assert.Equal("255.255.255.192", seg.Subnet);
            Assert.Equal("0.0.0.63", seg.WildCard);
            Assert.Equal("10.0.0.127", seg.BroadCast);
            Assert.Equal(167772224u, seg.Net10);
            Assert.Equal(167772224u, seg.Min);
            Assert.Equal(167772287u, seg.Max);
            Assert.Equal(64u, seg.StepForNextNet);

            Assert.Equal("0.0.0.0", new CSSeg("10.0.0.77", 0).Subnet);
            // Len is settable; an out-of-range 33 makes the mask figures null and Min 0, with no
            // exception.
            seg.Len = 33;
            Assert.Null(seg.Subnet);
            Assert.Null(seg.WildCard);
            Assert.Equal(0u, seg.Min);
        }

        [Fact]
        public void AddressLists()
        {
            CSSeg seg = new CSSeg("10.0.0.5", 30);
            // The /30 block runs from .4 to .7; IPsWithoutNB leaves out .4 and .7, and a /32 has
            // no address left.
            Assert.Equal(new[] { "10.0.0.4", "10.0.0.5", "10.0.0.6", "10.0.0.7" }, seg.IPlist);
            Assert.Equal(new[] { "10.0.0.5", "10.0.0.6" }, seg.IPsWithoutNB);
            Assert.Empty(new CSSeg("10.0.0.5", 32).IPsWithoutNB);
        }

        [Fact]
        public void RangeAndComparison()
        {
            CSSeg seg = new CSSeg("192.168.1.77", 24);
            Assert.True(seg.CheckIPrange("192.168.1.0"));
            Assert.True(seg.CheckIPrange("192.168.1.255"));
            Assert.False(seg.CheckIPrange("192.168.2.0"));
            Assert.False(seg.CheckIPrange("192.168.0.255"));
            Assert.False(seg.CheckIPrange("192.168.1"));

            Assert.True(seg.Comp(new CSSeg("192.168.1.1", 24)));
            Assert.False(seg.Comp(new CSSeg("192.168.1.1", 25)));
            Assert.False(seg.Comp(new CSSeg("192.168.2.1", 24)));
        }

        [Fact]
        public void NextNetworkAndAddressFromNumber()
        {
            CSSeg seg = new CSSeg("10.0.0.77", 26);
            Assert.Same(seg, seg.GetNextNetwork());
            Assert.Equal("10.0.0.128", seg.Addr);
            Assert.Equal("10.0.1.0", seg.GetNextNetwork().GetNextNetwork().Addr);

            Assert.Equal("10.0.0.1", seg.GetAddrFromUint(167772161u));
            Assert.Equal("255.255.255.255", seg.GetAddrFromUint(uint.MaxValue));
        }

        [Fact]
        public void AddressKindTextsComeFromResources()
        {
            Assert.Equal("ブロードキャストアドレス", CSSeg.Broad);
            Assert.Equal("ネットワークアドレス", CSSeg.Network);
        }
    }
}
