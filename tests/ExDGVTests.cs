/*
 * Tests the DataGridView Export extension by saving a ClosedXML workbook to a temp file and
 * reading the sheet back. The checks cover which columns are written, where the rows land, and the
 * cell styles.
 */
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace CommonClass
{
    /// <summary>
    /// ExDGV（DataGridViewのExcel出力）のテスト
    /// </summary>
    public class ExDGVTests
    {
        /// <summary>
        /// シートに出力して保存し、読み直したシートを返す
        /// </summary>
        private static IXLWorksheet ExportAndReload(DataGridView dgv, string path)
        {
            using (XLWorkbook wb = new XLWorkbook())
            {
                dgv.Export(wb, "Hosts");
                wb.SaveAs(path);
            }
            // Reads the saved file back, so the asserts see what was written to disk.
            return new XLWorkbook(path).Worksheet("Hosts");
        }

        [Fact]
        public void ExportWritesVisibleColumns()
        {
            string path = Path.Combine(Path.GetTempPath(), "ExDGVTests1.xlsx");
            DataGridView dgv = new DataGridView();
            dgv.Columns.Add("Name", "名前");
            dgv.Columns.Add("Hidden", "非表示");
            dgv.Columns["Hidden"].Visible = false;
            dgv.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Check", HeaderText = "選択" });
            dgv.Columns.Add("Addr", "アドレス");
            dgv.Rows.Add("a", "x", true, "10.0.0.1");
            dgv.Rows.Add("b", "y", false, "10.0.0.2");

            IXLWorksheet ws = ExportAndReload(dgv, path);
            // The hidden column and the checkbox column are skipped, so Addr lands in column 2 and
            // column 3 stays empty; headers fill row 1, and the second grid row is row 3.
            Assert.Equal("名前", ws.Cell(1, 1).GetString());
            Assert.Equal("アドレス", ws.Cell(1, 2).GetString());
            Assert.Equal("b", ws.Cell(3, 1).GetString());
            Assert.Equal("10.0.0.2", ws.Cell(3, 2).GetString());
            Assert.True(ws.Cell(1, 3).IsEmpty());
            // Data cells get thin borders, and the header text is white.
            Assert.Equal(XLBorderStyleValues.Thin, ws.Cell(3, 2).Style.Border.RightBorder);
            Assert.Equal(XLColor.White, ws.Cell(1, 2).Style.Font.FontColor);
        }

        [Fact]
        public void OneWrittenColumnIsStyled()
        {
            string path = Path.Combine(Path.GetTempPath(), "ExDGVTests2.xlsx");
            DataGridView dgv = new DataGridView();
            dgv.Columns.Add("Name", "名前");
            dgv.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Check", HeaderText = "選択" });
            dgv.Rows.Add("a", true);

            // Styling still applies when only one column is written.
            IXLWorksheet ws = ExportAndReload(dgv, path);
            Assert.Equal("a", ws.Cell(2, 1).GetString());
            Assert.Equal(XLBorderStyleValues.Thin, ws.Cell(1, 1).Style.Border.TopBorder);
            Assert.Equal(XLColor.White, ws.Cell(1, 1).Style.Font.FontColor);
        }
    }
}
