using System;
using System.Data;

namespace VelroVo
{
    static partial class Program
    {
        /// <summary>
        /// Writes a table into a worksheet: the column names in row 1, then one row per data row,
        /// and fits the columns.
        /// </summary>
        public static void ExportToExcel(ref DataTable dt, ref Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            for (int c = 0; c < dt.Columns.Count; c++)
                ws.Cells[1, c + 1] = dt.Columns[c].ColumnName;
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    if (dt.Rows[r][c] != DBNull.Value)
                        ws.Cells[r + 2, c + 1] = dt.Rows[r][c];
                }
            }
            ws.Columns.AutoFit();
        }
    }
}
