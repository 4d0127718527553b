/*
 * Writes a WinForms DataGridView into a new ClosedXML worksheet as a table. Header text goes in
 * row 1 and cell values from row 2 down, with thin borders, a dark header fill with white text,
 * and columns sized to their contents.
 */
using System;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace CommonClass
{
    public static class ExDGV
    {
        public static void Export(this DataGridView dgv, XLWorkbook WB, string SheetName)
        {
            var sheet = WB.Worksheets.Add(SheetName);

            int colCnt = 1;
            // Skips hidden and checkbox columns, and colCnt advances only for written columns, so
            // the sheet has no gaps where grid columns were left out.
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                if (dgv.Columns[i].Visible == false)
                {
                    continue;
                }
                if (dgv.Columns[i].CellType == typeof(DataGridViewCheckBoxCell))
                {
                    continue;
                }

                sheet.Cell(1, colCnt).Value = dgv.Columns[i].HeaderText;
                for (int j = 0; j < dgv.Rows.Count; j++)
                {
                    sheet.Cell(j + 2, colCnt).Value = dgv.Rows[j].Cells[i].Value;
                }
                colCnt += 1;
            }

            // colCnt is one past the last written column, so borders and header colour are applied
            // when at least one column was written.
            if (colCnt > 1)
            {
                // The border range always runs to row 5000, whatever the number of grid rows.
                sheet.Range(sheet.Cell(1, 1), sheet.Cell(5000, colCnt - 1))
                    .Style.Border.SetTopBorder(XLBorderStyleValues.Thin)
                    .Border.SetBottomBorder(XLBorderStyleValues.Thin)
                    .Border.SetLeftBorder(XLBorderStyleValues.Thin)
                    .Border.SetRightBorder(XLBorderStyleValues.Thin);

                // ヘッダーを紺色にする
                sheet.Range(sheet.Cell(1, 1), sheet.Cell(1, colCnt - 1))
                    .Style.Fill.BackgroundColor = XLColor.FromArgb(15, 36, 62);
                sheet.Range(sheet.Cell(1, 1), sheet.Cell(1, colCnt - 1))
                    .Style.Font.FontColor = XLColor.White;
            }

            sheet.ColumnsUsed().AdjustToContents();
        }
    }
}
