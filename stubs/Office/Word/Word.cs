// Stands in for Microsoft Word's interop assembly (Microsoft.Office.Interop.Word): a plain stand-in
// with only the members the program calls. Word itself is not run. A template is a plain text file:
//   ; a comment line (left out of the document)
//   a text line, where [[Name]] is a text form field named Name
//   TABLE <rows> x <cols>: header 1 | header 2 | ...   a table whose first row holds the headers
//                                                       (a header may hold a [[Name]] field too)
// Documents.Add opens a template, Selection.InsertBreak/InsertFile append a page break and another
// copy of a template at the cursor, the caller fills form fields and table cells (a cell formula is
// an expression field, worked out from the table's cells: numbers, A1 cell references, + - * /,
// brackets, SUM(ABOVE) and SUM(A1:B9)), and making the application visible writes each open
// document as plain text beside its template ("<template name> <n>.txt"), so a run can be read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdLine = 5, wdStory = 6 }

    public enum WdMovementType { wdMove = 0, wdExtend = 1 }

    public enum WdBreakType { wdSectionBreakNextPage = 2, wdPageBreak = 7 }

    public enum WdFieldType { wdFieldEmpty = -1, wdFieldExpression = 34, wdFieldFormTextInput = 70 }

    public class Application
    {
        private readonly Documents m_Docs;
        private readonly Selection m_Selection;
        private Document m_Active;
        private bool m_Visible;

        public Application()
        {
            m_Docs = new Documents(this);
            m_Selection = new Selection(this);
        }

        public Documents Documents
        {
            get { return m_Docs; }
        }

        public Selection Selection
        {
            get { return m_Selection; }
        }

        public Document ActiveDocument
        {
            get
            {
                // Here this is an InvalidOperationException, whereas Word raises this message as a
                // COMException.
                if (m_Active == null)
                    throw new InvalidOperationException("This command is not available because no document is open.");
                return m_Active;
            }
        }

        internal void Activate(Document doc)
        {
            m_Active = doc;
        }

        /// <summary>
        /// Showing the application writes every open document out as text.
        /// </summary>
        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                m_Visible = value;
                if (value)
                {
                    foreach (Document doc in m_Docs)
                        doc.WriteText();
                }
            }
        }
    }

    public class Documents : IEnumerable
    {
        private readonly Application m_App;
        private readonly List<Document> m_List = new List<Document>();

        internal Documents(Application app)
        {
            m_App = app;
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        /// <summary>
        /// A new document from the template file (a relative name is also looked for beside the
        /// program); it becomes the active document.
        /// </summary>
        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            // NewTemplate, DocumentType and Visible are ignored here. Word opens the document
            // hidden when Visible is false, and it can create a template instead of a document.
            Document doc = new Document(m_App, Template == null ? null : Template.ToString());
            m_List.Add(doc);
            m_App.Activate(doc);
            return doc;
        }

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }

    public class Document
    {
        private static int s_Count = 0;
        private readonly Application m_App;
        private readonly string m_Template;
        private string m_OutPath;
        internal readonly List<object> Blocks = new List<object>();
        internal int SelPos = 0;

        internal Document(Application app, string template)
        {
            m_App = app;
            s_Count++;
            Name = "Document" + s_Count;
            if (template != null)
            {
                m_Template = Locate(template);
                Blocks.AddRange(Parse(m_Template));
            }
        }

        public string Name { get; private set; }

        public Tables Tables
        {
            get
            {
                List<Table> list = new List<Table>();
                foreach (object b in Blocks)
                {
                    if (b is Table)
                        list.Add((Table)b);
                }
                return new Tables(list);
            }
        }

        public FormFields FormFields
        {
            get { return new FormFields(Parts<FormField>()); }
        }

        public Fields Fields
        {
            get { return new Fields(Parts<Field>()); }
        }

        public void Activate()
        {
            m_App.Activate(this);
        }

        private List<T> Parts<T>()
        {
            List<T> list = new List<T>();
            foreach (object b in Blocks)
            {
                List<List<object>> lines = new List<List<object>>();
                if (b is List<object>)
                    lines.Add((List<object>)b);
                else if (b is Table)
                {
                    foreach (Cell c in ((Table)b).AllCells())
                        lines.Add(c.Parts);
                }
                foreach (List<object> line in lines)
                {
                    foreach (object p in line)
                    {
                        if (p is T)
                            list.Add((T)p);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// A path as the program gives it (Windows separators allowed); a relative one that is not
        /// found from the current folder is taken from the program's folder.
        /// </summary>
        internal static string Locate(string file)
        {
            string path = file.Replace('\\', Path.DirectorySeparatorChar);
            if (!Path.IsPathRooted(path) && !File.Exists(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (!File.Exists(path))
                throw new FileNotFoundException("This file could not be found. (" + file + ")", file);
            return path;
        }

        internal static List<object> Parse(string path)
        {
            List<object> blocks = new List<object>();
            Regex table = new Regex(@"^TABLE\s+(\d+)\s*x\s*(\d+)\s*:?(.*)$");
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.StartsWith(";"))
                    continue;
                Match m = table.Match(line);
                if (m.Success)
                {
                    string[] heads = m.Groups[3].Value.Length > 0 ? m.Groups[3].Value.Split('|') : new string[0];
                    Table t = new Table(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
                    for (int c = 0; c < heads.Length && c < t.ColCount; c++)
                        t.Cell(1, c + 1).Parts.AddRange(ParseLine(heads[c].Trim()));
                    blocks.Add(t);
                }
                else
                    blocks.Add(ParseLine(line));
            }
            return blocks;
        }

        private static List<object> ParseLine(string line)
        {
            List<object> parts = new List<object>();
            int at = 0;
            foreach (Match m in Regex.Matches(line, @"\[\[(\w+)\]\]"))
            {
                if (m.Index > at)
                    parts.Add(line.Substring(at, m.Index - at));
                parts.Add(new FormField(m.Groups[1].Value));
                at = m.Index + m.Length;
            }
            if (at < line.Length)
                parts.Add(line.Substring(at));
            return parts;
        }

        internal static string Text(List<object> parts)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object p in parts)
            {
                if (p is FormField)
                    sb.Append(((FormField)p).Result);
                else if (p is Field)
                    sb.Append(((Field)p).Result);
                else
                    sb.Append(p);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the document as text beside its template: lines as they read, a page break as a
        /// form feed, a table as its non-empty rows with the cells between bars.
        /// </summary>
        internal void WriteText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (object b in Blocks)
            {
                if (b is List<object>)
                    sb.AppendLine(Text((List<object>)b));
                else if (b is Table)
                    ((Table)b).AppendText(sb);
                else
                    sb.AppendLine("\f");
            }
            if (m_OutPath == null)
            {
                string dir = m_Template != null ? Path.GetDirectoryName(Path.GetFullPath(m_Template)) : Directory.GetCurrentDirectory();
                string name = m_Template != null ? Path.GetFileNameWithoutExtension(m_Template) : Name;
                int n = 1;
                while (File.Exists(Path.Combine(dir, name + " " + n + ".txt")))
                    n++;
                m_OutPath = Path.Combine(dir, name + " " + n + ".txt");
            }
            File.WriteAllText(m_OutPath, sb.ToString());
        }
    }

    public class Selection
    {
        private readonly Application m_App;

        internal Selection(Application app)
        {
            m_App = app;
        }

        public int EndKey(ref object Unit, ref object Extend)
        {
            // Unit and Extend are ignored here: the cursor always moves past the document's last
            // block and 0 is returned. Word moves by the given unit, such as to the end of a line,
            // can extend the selection, and returns how far it moved.
            Document doc = m_App.ActiveDocument;
            doc.SelPos = doc.Blocks.Count;
            return 0;
        }

        public int HomeKey(ref object Unit, ref object Extend)
        {
            // Unit and Extend are ignored here and the cursor always moves to the very start. Word
            // moves by the given unit and can extend the selection.
            m_App.ActiveDocument.SelPos = 0;
            return 0;
        }

        public void InsertBreak(ref object Type)
        {
            Document doc = m_App.ActiveDocument;
            // Type is ignored here and a page break is always inserted. Word inserts the kind of
            // break that is asked for, for example a section break.
            doc.Blocks.Insert(doc.SelPos, WdBreakType.wdPageBreak);
            doc.SelPos++;
        }

        public void InsertFile(string FileName, ref object Range, ref object ConfirmConversion, ref object Link, ref object Attachment)
        {
            Document doc = m_App.ActiveDocument;
            // Range, ConfirmConversion, Link and Attachment are ignored here. The file is read in
            // this stub's plain-text template format and is not converted the way Word converts a
            // file.
            List<object> blocks = Document.Parse(Document.Locate(FileName));
            doc.Blocks.InsertRange(doc.SelPos, blocks);
            doc.SelPos += blocks.Count;
        }
    }

    public class Range
    {
        private readonly Func<string> m_Get;
        private readonly Action<string> m_Set;

        internal Range(Func<string> get, Action<string> set)
        {
            m_Get = get;
            m_Set = set;
        }

        public string Text
        {
            get { return m_Get(); }
            set { m_Set(value); }
        }
    }

    public class FormField
    {
        internal FormField(string name)
        {
            Name = name;
            Result = "";
        }

        public string Name { get; set; }

        public string Result { get; set; }

        public Range Range
        {
            get { return new Range(() => Result, v => Result = v); }
        }
    }

    public class FormFields : IEnumerable
    {
        private readonly List<FormField> m_List;

        internal FormFields(List<FormField> list)
        {
            m_List = list;
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }

    /// <summary>
    /// An expression field ({= formula}) in a table cell; Update works it out again.
    /// </summary>
    public class Field
    {
        private readonly Table m_Table;
        private readonly string m_NumFormat;

        internal Field(Table table, string code, string numFormat)
        {
            m_Table = table;
            Code = code;
            m_NumFormat = numFormat;
            Result = "";
        }

        public string Code { get; private set; }

        public string Result { get; private set; }

        public WdFieldType Type
        {
            get { return WdFieldType.wdFieldExpression; }
        }

        public bool Update()
        {
            try
            {
                decimal d = new Formula(Code.TrimStart('='), m_Table, this).Value();
                Result = m_NumFormat != null ? d.ToString(m_NumFormat, CultureInfo.InvariantCulture) : d.ToString("0.##########", CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                Result = "!Syntax Error";
                return false;
            }
        }
    }

    public class Fields : IEnumerable
    {
        private readonly List<Field> m_List;

        internal Fields(List<Field> list)
        {
            m_List = list;
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }

    public class Tables : IEnumerable
    {
        private readonly List<Table> m_List;

        internal Tables(List<Table> list)
        {
            m_List = list;
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        /// <summary>
        /// The Index-th table of the document, counted from 1.
        /// </summary>
        public Table this[int Index]
        {
            get
            {
                // Here this is an ArgumentOutOfRangeException, whereas Word raises this message as
                // a COMException.
                if (Index < 1 || Index > m_List.Count)
                    throw new ArgumentOutOfRangeException("Index", "The requested member of the collection does not exist.");
                return m_List[Index - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }

    public class Table
    {
        private readonly Cell[,] m_Cells;

        internal Table(int rows, int cols)
        {
            m_Cells = new Cell[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                    m_Cells[r, c] = new Cell(this);
            }
        }

        internal int RowCount
        {
            get { return m_Cells.GetLength(0); }
        }

        internal int ColCount
        {
            get { return m_Cells.GetLength(1); }
        }

        /// <summary>
        /// The cell at Row, Column, both counted from 1.
        /// </summary>
        public Cell Cell(int Row, int Column)
        {
            // Both bad rows and bad columns raise an ArgumentOutOfRangeException named "Row" here,
            // whereas Word raises a COMException.
            if (Row < 1 || Row > RowCount || Column < 1 || Column > ColCount)
                throw new ArgumentOutOfRangeException("Row", "The requested member of the collection does not exist.");
            return m_Cells[Row - 1, Column - 1];
        }

        internal IEnumerable<Cell> AllCells()
        {
            foreach (Cell c in m_Cells)
                yield return c;
        }

        internal void AppendText(StringBuilder sb)
        {
            for (int r = 0; r < RowCount; r++)
            {
                string[] texts = new string[ColCount];
                bool any = false;
                for (int c = 0; c < ColCount; c++)
                {
                    texts[c] = Document.Text(m_Cells[r, c].Parts);
                    any = any || texts[c].Length > 0;
                }
                if (any)
                    sb.AppendLine("| " + string.Join(" | ", texts) + " |");
            }
        }
    }

    public class Cell
    {
        private readonly Table m_Table;
        internal readonly List<object> Parts = new List<object>();

        internal Cell(Table table)
        {
            m_Table = table;
        }

        public Range Range
        {
            get
            {
                // The text read here is only the cell's content. In Word, a cell's Range.Text ends
                // with the end-of-cell mark "\r\a".
                return new Range(() => Document.Text(Parts), v =>
                {
                    Parts.Clear();
                    Parts.Add(v ?? "");
                });
            }
        }

        /// <summary>
        /// Puts an expression field with the formula (e.g. "=B2*C2") into the cell and works it out.
        /// </summary>
        public void Formula(object Formula = null, object NumFormat = null)
        {
            string code = Formula == null ? "=SUM(ABOVE)" : Formula.ToString();
            Field f = new Field(m_Table, code, NumFormat == null ? null : NumFormat.ToString());
            Parts.Clear();
            Parts.Add(f);
            f.Update();
        }

        internal decimal Number()
        {
            decimal d;
            string s = Document.Text(Parts).Replace("$", "").Replace(",", "").Trim();
            return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0m;
        }
    }

    /// <summary>
    /// Works out a table formula: numbers, cell references (A1), + - * /, brackets, SUM(ABOVE),
    /// SUM(LEFT) and SUM(A1:B9).
    /// </summary>
    internal class Formula
    {
        private readonly string m_Text;
        private readonly Table m_Table;
        private readonly Field m_Field;
        private int m_Pos;

        internal Formula(string text, Table table, Field field)
        {
            m_Text = text.Replace(" ", "").ToUpperInvariant();
            m_Table = table;
            m_Field = field;
        }

        internal decimal Value()
        {
            decimal d = Sum();
            if (m_Pos != m_Text.Length)
                throw new FormatException("Syntax error");
            return d;
        }

        private decimal Sum()
        {
            decimal d = Product();
            while (m_Pos < m_Text.Length && (m_Text[m_Pos] == '+' || m_Text[m_Pos] == '-'))
                d = m_Text[m_Pos++] == '+' ? d + Product() : d - Product();
            return d;
        }

        private decimal Product()
        {
            decimal d = Factor();
            while (m_Pos < m_Text.Length && (m_Text[m_Pos] == '*' || m_Text[m_Pos] == '/'))
                d = m_Text[m_Pos++] == '*' ? d * Factor() : d / Factor();
            return d;
        }

        private decimal Factor()
        {
            if (m_Text[m_Pos] == '-')
            {
                m_Pos++;
                return -Factor();
            }
            if (m_Text[m_Pos] == '(')
            {
                m_Pos++;
                decimal d = Sum();
                Expect(')');
                return d;
            }
            // SUM is the only function known here. Word's formulas also accept functions such as
            // AVERAGE, MIN, MAX and PRODUCT, and any of these ends here in "!Syntax Error".
            Match m = Regex.Match(m_Text.Substring(m_Pos), @"^(SUM\((ABOVE|LEFT|([A-Z]+)(\d+):([A-Z]+)(\d+))\)|([A-Z]+)(\d+)|\d+(\.\d+)?)");
            if (!m.Success)
                throw new FormatException("Syntax error");
            m_Pos += m.Length;
            if (m.Groups[7].Success)
                return CellAt(Row(m.Groups[8].Value), Col(m.Groups[7].Value)).Number();
            if (!m.Groups[2].Success)
                return decimal.Parse(m.Value, CultureInfo.InvariantCulture);
            int r0 = 1, r1 = 0, c0 = 1, c1 = 0;
            if (m.Groups[3].Success)
            {
                r0 = Row(m.Groups[4].Value);
                c0 = Col(m.Groups[3].Value);
                r1 = Row(m.Groups[6].Value);
                c1 = Col(m.Groups[5].Value);
            }
            else
            {
                int[] at = Where();
                if (m.Groups[2].Value == "ABOVE")
                {
                    r1 = at[0] - 1;
                    c0 = c1 = at[1];
                }
                else
                {
                    r0 = r1 = at[0];
                    c1 = at[1] - 1;
                }
            }
            decimal sum = 0m;
            for (int r = r0; r <= r1; r++)
            {
                for (int c = c0; c <= c1; c++)
                    sum += CellAt(r, c).Number();
            }
            return sum;
        }

        private void Expect(char ch)
        {
            if (m_Pos >= m_Text.Length || m_Text[m_Pos] != ch)
                throw new FormatException("Syntax error");
            m_Pos++;
        }

        private Cell CellAt(int row, int col)
        {
            return m_Table.Cell(row, col);
        }

        private static int Row(string digits)
        {
            return int.Parse(digits);
        }

        private static int Col(string letters)
        {
            int c = 0;
            foreach (char ch in letters)
                c = c * 26 + (ch - 'A' + 1);
            return c;
        }

        private int[] Where()
        {
            for (int r = 1; r <= m_Table.RowCount; r++)
            {
                for (int c = 1; c <= m_Table.ColCount; c++)
                {
                    if (m_Table.Cell(r, c).Parts.Contains(m_Field))
                        return new int[] { r, c };
                }
            }
            throw new FormatException("Syntax error");
        }
    }
}
