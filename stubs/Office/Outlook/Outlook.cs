// Stands in for Microsoft Outlook's interop assembly (Microsoft.Office.Interop.Outlook): only the
// members the program calls. The mailbox is a folder tree on disk: under the root that the
// program's config names (appSettings "OutlookMailRoot", environment variables expanded) each
// folder is a store, its subfolders are the mail folders, and each *.eml file in a mail folder is
// one mail: "Subject:" and "Date:" header lines (the creation time), a blank line, then the body.
// Move moves the mail's file into the other folder.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public class Application
    {
        public _NameSpace GetNamespace(string type)
        {
            string root = ConfigurationManager.AppSettings["OutlookMailRoot"];
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Outlook");
            root = Environment.ExpandEnvironmentVariables(root).Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(root);
            return new _NameSpace(root);
        }
    }

    public class _NameSpace
    {
        private readonly string m_Root;

        internal _NameSpace(string root)
        {
            m_Root = root;
        }

        /// <summary>The stores: the folders under the mailbox root, by name.</summary>
        public _Folders Folders
        {
            get { return new _Folders(m_Root); }
        }
    }

    public class _Folders
    {
        private readonly string m_Dir;

        internal _Folders(string dir)
        {
            m_Dir = dir;
        }

        private string[] List()
        {
            return Directory.GetDirectories(m_Dir).OrderBy(d => Path.GetFileName(d), StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public int Count
        {
            get { return List().Length; }
        }

        /// <summary>A folder by 1-based position or by name.</summary>
        public MAPIFolder this[object index]
        {
            get
            {
                string[] dirs = List();
                if (index is string)
                {
                    string dir = dirs.FirstOrDefault(d => string.Equals(Path.GetFileName(d), (string)index, StringComparison.OrdinalIgnoreCase));
                    if (dir == null)
                        throw new ArgumentException("The folder \"" + index + "\" does not exist.");
                    return new MAPIFolder(dir);
                }
                int i = Convert.ToInt32(index);
                if (i < 1 || i > dirs.Length)
                    throw new IndexOutOfRangeException("Array index out of bounds.");
                return new MAPIFolder(dirs[i - 1]);
            }
        }
    }

    public class MAPIFolder
    {
        internal readonly string m_Dir;

        internal MAPIFolder(string dir)
        {
            m_Dir = dir;
        }

        public string Name
        {
            get { return Path.GetFileName(m_Dir); }
        }

        public _Folders Folders
        {
            get { return new _Folders(m_Dir); }
        }

        public Items Items
        {
            get { return new Items(m_Dir); }
        }
    }

    public class Items
    {
        private readonly string[] m_Files;

        internal Items(string dir)
        {
            m_Files = Directory.GetFiles(dir, "*.eml").OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public int Count
        {
            get { return m_Files.Length; }
        }

        /// <summary>A mail by 1-based position.</summary>
        public object this[object index]
        {
            get
            {
                int i = Convert.ToInt32(index);
                if (i < 1 || i > m_Files.Length)
                    throw new IndexOutOfRangeException("Array index out of bounds.");
                return new MailItem(m_Files[i - 1]);
            }
        }
    }

    public class MailItem
    {
        private string m_File;

        internal MailItem(string file)
        {
            m_File = file;
            Subject = "";
            Body = "";
            CreationTime = File.GetCreationTime(file);
            string[] lines = File.ReadAllLines(file);
            int i = 0;
            for (; i < lines.Length && lines[i].Length > 0; i++)
            {
                if (lines[i].StartsWith("Subject:", StringComparison.OrdinalIgnoreCase))
                    Subject = lines[i].Substring(8).Trim();
                else if (lines[i].StartsWith("Date:", StringComparison.OrdinalIgnoreCase))
                    CreationTime = DateTime.Parse(lines[i].Substring(5).Trim(), CultureInfo.InvariantCulture);
            }
            Body = string.Join("\r\n", lines.Skip(i + 1));
        }

        public string Subject { get; private set; }

        public DateTime CreationTime { get; private set; }

        public string Body { get; private set; }

        public object Move(MAPIFolder destFldr)
        {
            string target = Path.Combine(destFldr.m_Dir, Path.GetFileName(m_File));
            File.Move(m_File, target);
            m_File = target;
            return this;
        }
    }
}
