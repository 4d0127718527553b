/*
 * Checks three command line arguments, prints the figures of an IPv4 and an IPv6 network, and
 * saves the IPv4 host addresses to an Excel workbook. Each "address/prefix" argument is split on
 * '/' and passed to the static CheckIP before any constructor runs, because the constructors throw
 * on bad input. The IPv4 host list feeds both the console output and a DataGridView, which is then
 * exported to a ClosedXML workbook. Returns 1 on any argument error and 0 after saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace CommonClass
{
    /// <summary>
    /// 使用例：IPv4・IPv6ネットワークの値を表示し、IPv4のホストアドレスをExcelに出力する
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: Example.exe <IPv4 address>/<prefix> <IPv6 address>/<prefix> <xlsx path>");
                return 1;
            }

            string[] v4 = args[0].Split('/');
            if (v4.Length != 2 || !CSSeg.CheckIP(v4[0], v4[1]))
            {
                Console.WriteLine("bad IPv4 address or prefix: " + args[0]);
                return 1;
            }

            string[] v6 = args[1].Split('/');
            if (v6.Length != 2 || !CsIPv6seg.CheckIP(v6[0], v6[1]))
            {
                Console.WriteLine("bad IPv6 address or prefix: " + args[1]);
                return 1;
            }

            CSSeg seg = new CSSeg(v4[0], v4[1]);
            // Read while seg still holds the input network; the GetNextNetwork call further down
            // moves seg on to the next one.
            List<string> hosts = seg.IPsWithoutNB;
            Console.WriteLine(CSSeg.Network + ": " + seg.Addr + "/" + seg.Len);
            Console.WriteLine("Subnet: " + seg.Subnet);
            Console.WriteLine("WildCard: " + seg.WildCard);
            Console.WriteLine(CSSeg.Broad + ": " + seg.BroadCast);
            Console.WriteLine("Hosts: " + string.Join(", ", hosts));
            // GetNextNetworkはsegそのものを次のネットワークに進める
            Console.WriteLine("Next network: " + seg.GetNextNetwork().Addr + "/" + seg.Len);

            CsIPv6seg seg6 = new CsIPv6seg(v6[0], v6[1]);
            Console.WriteLine("FullAddr: " + seg6.FullAddr);
            Console.WriteLine("ShortAddr: " + seg6.ShortAddr);
            Console.WriteLine("ShortNetwork: " + seg6.ShortNetwork + "/" + seg6.Prefix);
            Console.WriteLine("LastAddr: " + seg6.LastAddr);
            Console.WriteLine("InterfaceIP: " + seg6.InterfaceIP);
            Console.WriteLine("Next network: " + seg6.GetNextNetwork().ShortNetwork + "/" + seg6.Prefix);

            DataGridView dgv = new DataGridView();
            // Turns off the blank input row, so the grid holds only host rows.
            dgv.AllowUserToAddRows = false;
            dgv.Columns.Add("Address", "Address");
            dgv.Columns.Add("Net10", "Net10");
            foreach (string host in hosts)
            {
                dgv.Rows.Add(host, new CSSeg(host).Net10);
            }

            using (XLWorkbook wb = new XLWorkbook())
            {
                dgv.Export(wb, "Hosts");
                wb.SaveAs(args[2]);
            }
            Console.WriteLine("Saved: " + Path.GetFullPath(args[2]));
            return 0;
        }
    }
}
