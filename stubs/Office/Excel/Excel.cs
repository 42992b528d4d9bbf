// Stands in for Microsoft Excel reached through Microsoft.Office.Interop.Excel, which cannot be had
// here. Only the members the program calls: an Application with Visible, SheetsInNewWorkbook and
// Workbooks.Add; a Workbook's Worksheets[n]; a Worksheet's Name, Cells[row, col] and
// Columns.AutoFit(). It keeps the cells written and, while the application is visible, writes each
// sheet as a CSV file "<workbook>_<sheet>.csv" (folder: VELROVO_OFFICE_OUT, else <temp>/VelroVoOffice)
// so that a run can be read: when it is made visible, on AutoFit and when the process ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private static int s_Books;
        private bool m_Visible;

        public Application()
        {
            SheetsInNewWorkbook = 3;
            Workbooks = new Workbooks(this);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush();
        }

        public int SheetsInNewWorkbook { get; set; }
        public Workbooks Workbooks { get; private set; }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; Flush(); }
        }

        internal string NextBookName()
        {
            return "Book" + System.Threading.Interlocked.Increment(ref s_Books);
        }

        internal void Flush()
        {
            if (!m_Visible)
                return;
            foreach (Workbook wb in Workbooks)
                foreach (Worksheet ws in wb.Worksheets)
                    ws.WriteCsv();
        }

        public static string OutputFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("VELROVO_OFFICE_OUT");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Path.GetTempPath(), "VelroVoOffice");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public class Workbooks : IEnumerable<Workbook>
    {
        private readonly Application m_App;
        private readonly List<Workbook> m_Books = new List<Workbook>();

        internal Workbooks(Application app) { m_App = app; }

        // Template is ignored: a new workbook is always blank.
        public Workbook Add(object Template)
        {
            Workbook wb = new Workbook(m_App, m_App.NextBookName(), Math.Max(1, m_App.SheetsInNewWorkbook));
            m_Books.Add(wb);
            return wb;
        }

        public int Count { get { return m_Books.Count; } }
        public IEnumerator<Workbook> GetEnumerator() { return m_Books.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return m_Books.GetEnumerator(); }
    }

    public class Workbook
    {
        internal Workbook(Application app, string name, int sheets)
        {
            Application = app;
            Name = name;
            Worksheets = new Sheets(this, sheets);
        }

        public Application Application { get; private set; }
        public string Name { get; private set; }
        public Sheets Worksheets { get; private set; }
    }

    public class Sheets : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> m_Sheets = new List<Worksheet>();

        internal Sheets(Workbook wb, int count)
        {
            for (int i = 1; i <= count; i++)
                m_Sheets.Add(new Worksheet(wb, "Sheet" + i));
        }

        // One-based, as in Excel.
        public object this[object Index]
        {
            // Only a position is accepted here: a sheet name makes Convert.ToInt32 throw a
            // FormatException, whereas Excel also looks a worksheet up by its name.
            get { return m_Sheets[Convert.ToInt32(Index) - 1]; }
        }

        public int Count { get { return m_Sheets.Count; } }
        public IEnumerator<Worksheet> GetEnumerator() { return m_Sheets.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return m_Sheets.GetEnumerator(); }
    }

    public class Worksheet
    {
        private readonly Workbook m_Book;
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> m_Cells = new SortedDictionary<int, SortedDictionary<int, object>>();

        internal Worksheet(Workbook wb, string name)
        {
            m_Book = wb;
            Name = name;
            Cells = new Range(this);
            Columns = new Range(this);
        }

        /// <summary>
        /// Any name is taken here, and it goes straight into the CSV file name. Excel refuses a
        /// sheet name that is longer than 31 characters, that holds characters such as / \ ? * [ ],
        /// or that is already used in the workbook.
        /// </summary>
        public string Name { get; set; }
        public Range Cells { get; private set; }
        public Range Columns { get; private set; }

        internal string FilePath
        {
            get { return Path.Combine(Application.OutputFolder, m_Book.Name + "_" + Name + ".csv"); }
        }

        internal void WriteCsv()
        {
            if (m_Cells.Count == 0)
                return;
            int cols = m_Cells.Values.Max(r => r.Count == 0 ? 0 : r.Keys.Max());
            StringBuilder sb = new StringBuilder();
            for (int r = 1; r <= m_Cells.Keys.Max(); r++)
            {
                SortedDictionary<int, object> row;
                m_Cells.TryGetValue(r, out row);
                for (int c = 1; c <= cols; c++)
                {
                    object v = null;
                    if (row != null) row.TryGetValue(c, out v);
                    if (c > 1) sb.Append(',');
                    sb.Append(Quote(v));
                }
                sb.Append("\r\n");
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        private static string Quote(object v)
        {
            string s = v == null || v is DBNull ? "" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            if (s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                s = "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }

        internal Application Application { get { return m_Book.Application; } }
    }

    /// <summary>
    /// The cells of a sheet: Cells[row, col] reads and writes one (one-based); AutoFit writes the CSV.
    /// </summary>
    public class Range
    {
        private readonly Worksheet m_Sheet;

        internal Range(Worksheet ws) { m_Sheet = ws; }

        public object this[object RowIndex, object ColumnIndex]
        {
            // The getter here gives the stored value itself, or null for a cell that was never
            // written. Excel's Cells[row, col] gives a Range for that cell, and the value is held
            // in its Value.
            get
            {
                SortedDictionary<int, object> row;
                object v = null;
                if (m_Sheet.m_Cells.TryGetValue(Convert.ToInt32(RowIndex), out row))
                    row.TryGetValue(Convert.ToInt32(ColumnIndex), out v);
                return v;
            }
            set
            {
                // Any row and column number is stored here, including zero and negative ones, and
                // WriteCsv never reaches such cells. Excel rejects an index below 1.
                int r = Convert.ToInt32(RowIndex);
                SortedDictionary<int, object> row;
                if (!m_Sheet.m_Cells.TryGetValue(r, out row))
                    m_Sheet.m_Cells[r] = row = new SortedDictionary<int, object>();
                row[Convert.ToInt32(ColumnIndex)] = value;
            }
        }

        // Column widths do not exist here; the sheet as it stands is written out.
        public object AutoFit()
        {
            m_Sheet.Application.Flush();
            return true;
        }
    }
}
