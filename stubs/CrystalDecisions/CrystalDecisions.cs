// Stands in for Crystal Reports (CrystalDecisions.CrystalReports.Engine, .Shared, .ReportSource and
// .Windows.Forms): a plain stand-in with only the members the program calls. Nothing is rendered.
// A report class names its definition, an embedded .rpt resource of its assembly; here that
// definition is a placeholder in plain text:
//   ; a comment line
//   Title: <the report's title>
//   Parameters: <name>, <name>, ...     the parameter fields the report takes
//   Sections: <name> | <name> | ...     the report's sections, in order
// The report keeps the database logon and the parameter values given to it; the viewer shows the
// report's title and definition name, the logon (without the password) and those values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CrystalDecisions.Shared
{
    public class ExportOptions
    {
    }

    public class RequestContext
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        ReportDocument CreateReport();
        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(48);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Section
    {
        internal Section(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Sections
    {
        private readonly List<Section> m_List;

        internal Sections(List<Section> list)
        {
            m_List = list;
        }

        public int Count
        {
            get { return m_List.Count; }
        }

        public Section this[int index]
        {
            get
            {
                if (index < 0 || index >= m_List.Count)
                    throw new IndexOutOfRangeException("Invalid index.");
                return m_List[index];
            }
        }
    }

    public class ReportDefinition
    {
        internal ReportDefinition(List<Section> sections)
        {
            Sections = new Sections(sections);
        }

        public Sections Sections { get; private set; }
    }

    /// <summary>
    /// A report: its definition, the database logon and the parameter values given to it.
    /// </summary>
    public class ReportDocument : Component
    {
        private ReportDefinition m_Definition;
        private string m_Title = "";
        private List<string> m_ParamNames;
        internal readonly List<KeyValuePair<string, object>> ParameterValues = new List<KeyValuePair<string, object>>();
        internal string LogonUser = "", LogonServer = "", LogonDatabase = "";

        public ReportDefinition ReportDefinition
        {
            get
            {
                LoadDefinition();
                return m_Definition;
            }
        }

        /// <summary>
        /// The report's title from its definition.
        /// </summary>
        public string Title
        {
            get
            {
                LoadDefinition();
                return m_Title;
            }
        }

        /// <summary>
        /// The definition's name: the embedded resource of a report class.
        /// </summary>
        public virtual string DefinitionName
        {
            get { return GetType().Name; }
        }

        protected virtual Stream OpenDefinition()
        {
            return null;
        }

        private void LoadDefinition()
        {
            if (m_Definition != null)
                return;
            List<Section> sections = new List<Section>();
            Stream st = OpenDefinition();
            if (st == null)
                throw new InvalidOperationException("Load report failed: the report definition " + DefinitionName + " cannot be found.");
            using (StreamReader sr = new StreamReader(st))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith("Title:"))
                        m_Title = line.Substring(6).Trim();
                    else if (line.StartsWith("Parameters:"))
                        m_ParamNames = new List<string>(Split(line.Substring(11), ','));
                    else if (line.StartsWith("Sections:"))
                    {
                        foreach (string s in Split(line.Substring(9), '|'))
                            sections.Add(new Section(s));
                    }
                }
            }
            m_Definition = new ReportDefinition(sections);
        }

        private static IEnumerable<string> Split(string s, char sep)
        {
            foreach (string part in s.Split(sep))
            {
                if (part.Trim().Length > 0)
                    yield return part.Trim();
            }
        }

        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            LogonUser = user ?? "";
            LogonServer = server ?? "";
            LogonDatabase = database ?? "";
        }

        /// <summary>
        /// Gives a parameter field its value; a name the definition does not list is refused.
        /// </summary>
        public void SetParameterValue(string name, object val)
        {
            LoadDefinition();
            if (m_ParamNames != null && !m_ParamNames.Contains(name))
                throw new ArgumentException("Invalid parameter field name: " + name, "name");
            ParameterValues.RemoveAll(p => p.Key == name);
            ParameterValues.Add(new KeyValuePair<string, object>(name, val));
        }

        public void Close()
        {
        }

        /// <summary>
        /// What the viewer shows of the report.
        /// </summary>
        internal string Describe()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Title);
            sb.AppendLine("Report: " + DefinitionName);
            sb.AppendLine("Database: " + LogonDatabase + " on " + LogonServer + " as " + LogonUser);
            foreach (KeyValuePair<string, object> p in ParameterValues)
                sb.AppendLine(p.Key + " = " + Convert.ToString(p.Value));
            return sb.ToString();
        }
    }

    /// <summary>
    /// A report compiled into the program: its definition is the embedded resource FullResourceName
    /// of the report class's assembly.
    /// </summary>
    public class ReportClass : ReportDocument
    {
        public virtual string ResourceName { get; set; }

        public virtual bool NewGenerator { get; set; }

        public virtual string FullResourceName { get; set; }

        public override string DefinitionName
        {
            get { return FullResourceName; }
        }

        protected override Stream OpenDefinition()
        {
            return GetType().Assembly.GetManifestResourceStream(FullResourceName);
        }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>
    /// The report viewer: shows the report given as its source as plain text.
    /// </summary>
    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox m_Text;
        private object m_Source;

        public CrystalReportViewer()
        {
            m_Text = new TextBox();
            m_Text.Multiline = true;
            m_Text.ReadOnly = true;
            m_Text.ScrollBars = ScrollBars.Both;
            m_Text.Dock = DockStyle.Fill;
            Controls.Add(m_Text);
        }

        public object ReportSource
        {
            get { return m_Source; }
            set
            {
                m_Source = value;
                ReportDocument rpt = value as ReportDocument;
                m_Text.Text = rpt != null ? rpt.Describe().Replace("\n", "\r\n").Replace("\r\r", "\r") : Convert.ToString(value);
            }
        }

        /// <summary>
        /// The text the viewer shows.
        /// </summary>
        public string ReportText
        {
            get { return m_Text.Text; }
        }
    }
}
