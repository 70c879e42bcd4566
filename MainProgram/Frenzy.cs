using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;

namespace MainProgram
{
    public class KeyNodes : Dictionary<String, XNodes>
    {
        new public XNodes this[String key]
        {
            get
            {
                if (ContainsKey(key)) return base[key];
                base[key] = new XNodes();
                return base[key];
            }
            set { base[key] = value; }
        }
    }
    public class MapSS : Dictionary<String, String>
    {
        new public String this[String key]
        {
            get
            {
                if (ContainsKey(key)) return base[key];
                base[key] = "";
                return base[key];
            }
            set { base[key] = value; }
        }
    }
    public class XNodes : List<XNode>
    {
        public String p_first { get { if (Count == 0) return null; return this[0].p_value; } }
        public String WriteXFG(int tab)
        {
            string ret = "";
            foreach (XNode xnode in this)
            {
                ret += xnode.WriteXFG(tab);
            }
            return ret;
        }
    }
    public class DSS : MapSS
    {
        public String WriteXFG()
        {
            string ret = "";
            foreach (KeyValuePair<string, string> kp in this)
            {
                string key = kp.Key, value = kp.Value;
                ret += (" " + key + "=" + value);
            }
            return ret;
        }

    }
    public class XNode : KeyNodes
    {
        protected XFG m_root;
        protected String m_value = "";
        public String m_tag;
        public DSS m_att;
        public String p_value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        public XNodes GetNodesByKey(String key)
        {
            XNodes ret = new XNodes();
            foreach (String ikey in this.Keys)
            {
                if (ikey == key)
                    ret.AddRange(base[key]);
            }
            return ret;
        }
        public XNode GetNodeByKey(String key)
        {
            if (ContainsKey(key) && base[key].Count > 0)
                return base[key][0];
            return null;
        }
        new public String this[String key]
        {
            get
            {
                if (ContainsKey(key))
                    return base[key].p_first;
                return null;
            }
        }
        private String ParseAttribute(int start, int end, bool download)
        {
            String rettag = "";
            String[] parts = Regex.Split(m_root.m_value.Substring(start, end - start), @"[\s \t\r\n]+");
            bool firstparts = true;
            for (int t = 0; t < parts.Length; t++)
            {
                if ("" == parts[t]) continue;
                if (firstparts)
                {
                    rettag = parts[t];
                    firstparts = false;
                    continue;
                }
                String key = "", value = "";
                int pos = parts[t].IndexOf('=');
                if (pos == -1) { key = parts[t]; value = ""; }
                else { key = parts[t].Substring(0, pos); value = parts[t].Substring(pos + 1); }
                if (m_att == null) m_att = new DSS();
                m_att[key] = value;
            }
            m_tag = rettag;
            return rettag;
        }
        protected bool subis(int place, string sub)
        {
            if (place < 0) return false;
            if (place + sub.Length > m_root.m_value.Length) return false;
            return m_root.m_value.Substring(place, sub.Length) == sub;
        }
        protected void ParseContent(ref int place, bool download)
        {
            int start = place;
            int end = -1;
            int mf = m_root.m_value.Length;
            while (true)
            {
                while (place < mf && !subis(place, "<:") && !subis(place, "<:>") && !subis(place, "</>"))
                    place++;
                if (subis(place, "<:/*"))
                {
                    while (place < mf && !subis(place, "<:*/"))
                        place++;
                    place += 5;
                    place = Math.Min(place, mf);
                }
                else if (subis(place, "<://"))
                {
                    while (place < mf && m_root.m_value[place] != '\n')
                        place++;
                }
                else
                {
                    int cilla = place;
                    while (place < mf && !subis(place, ">"))
                        place++;
                    int close = place++;
                    if (place >= mf) { end = m_root.m_value.Length; break; }
                    if (close - cilla == 2) { end = cilla; break; }

                    XNode node = new XNode();
                    node.m_root = m_root;
                    string tag = node.ParseAttribute(cilla + 2, close, download);

                    if (!ContainsKey(tag)) base[tag] = new XNodes();
                    base[tag].Add(node);

                    node.ParseContent(ref place, download);
                }
            }
            this.m_value = m_root.m_value.Substring(start, end - start);
        }
        public String WriteXFG(int tab)
        {
            string ret = "";
            if (m_tag != null && m_tag != "")
            {
                ret = "\r\n";
                for (int t = 0; t < tab; t++)
                    ret += "\t";
                ret += "<:" + m_tag;
                if (m_att != null)
                {
                    ret += m_att.WriteXFG();
                }
                ret += ">";
            }
            if (Count > 0)
            {
                foreach (var xn in this)
                {
                    XNodes nodes = xn.Value;
                    ret += nodes.WriteXFG(tab + 1);
                }
            }
            else
                ret += this.m_value;
            if (m_tag != null && m_tag != "")
                ret += "</>";
            return ret;
        }
    }
    public class XFG : XNode
    {
        public void Parse(String data, bool download)
        {
            int place = m_value.Length;
            m_value += (data + " ");
            m_root = this;
            ParseContent(ref place, download);
        }
        public void ParseFile(String fn, bool download) { Parse(Obsato.file2string(fn, "UTF-8"), download); }
        public void WriteXFG(String fn)
        {
            Obsato.string2file("" + WriteXFG(-1), fn, "UTF-8", "");
        }

        public String ExtractValueByKey(String key)
        {
            XNodes xnodes = GetNodesByKey(key);
            if (xnodes.Count == 0)
                return null;
            return xnodes[0].p_value;
        }
        public void SetValueByKey(String key, String value)
        {
            XNode xnode = GetNodeByKey(key);
            if (xnode != null)
                xnode.p_value = value;
        }
    }
    public class Archive : XFG //打包解包
    {
        protected String m_archive_name;
        protected String m_folder = "";
        protected static int s_size = 0;
        public void Open(String archive_name, String arpafolder)
        {
            m_archive_name = archive_name;
            Clear();
            m_value = "";
            m_folder = arpafolder + "\\Archive\\" + (s_size++) + "." + System.Guid.NewGuid();
            Obsato.CreateCleanDirectory(m_folder);
            ParseFile(ExtractFileName("main.cfg"), true);
        }
        public String ExtractFileName(String afn)
        {
            return ExtractFile2Folder(afn, m_folder);
        }
        public String ExtractFile2Folder(String afn, String folder)
        {
            String ret = folder + "\\" + afn;
            if (File.Exists(ret)) return ret;
            Obsato.ArchivePack("x -r -y -o\"" + folder + "\"  \"" + m_archive_name + "\" " + afn, ".");
            if (!File.Exists(ret)) return "";
            return ret;
        }
        public void ExtractAllFile()
        {
            Obsato.ArchivePack("x -r -y -o\"" + m_folder + "\"  \"" + m_archive_name + "\" *.*", ".");
        }
        public void Save(String fn)
        {
            ExtractAllFile();
            string cfg = m_folder + "\\main.cfg";
            WriteXFG(cfg);
            while (File.Exists(fn)) { File.Delete(fn); Thread.Sleep(500); }
            Obsato.ArchivePack("a -r \"" + fn + "\" *.*", m_folder);
            File.Delete(cfg);
        }
    }
    public class Para
    {
        XFG m_xfg;
        String m_key;
        public Para(String key, XFG ar) { m_key = key; m_xfg = ar; }
        public static implicit operator String(Para para)
        {
            return para.Value;
        }
        public String Value {
            get 
            {
                String rv = m_xfg.ExtractValueByKey(m_key);
                if (rv == null) rv = "";
                return rv;
            }
            set { m_xfg.SetValueByKey(m_key, value); }
        }
    }
    public class Frenzy : Archive
    {
        public Para p_伺服主站, p_軟體名稱, p_軟體授權, p_軟體型態, p_過期日, p_過期址;
        public Frenzy()
        {
            p_伺服主站 = new Para("伺服主站", this);
            p_軟體名稱 = new Para("軟體名稱", this);
            p_軟體授權 = new Para("軟體授權", this);
            p_軟體型態 = new Para("軟體型態", this);
            p_過期日 = new Para("過期日", this);
            p_過期址 = new Para("過期址", this);
        }
    }
}
