using System.Collections.Generic;
using System.IO;
using System.Xml;
using CCDPRefDll.tools.xml;

namespace CCDPRefDll.CCDPFileReader.cfg.staticpage
{
    /// <summary>
    /// Reads a module menu, menual.xml:
    /// &lt;menu&gt;
    ///   &lt;item name="Anti-theft" class="imagetext"&gt;
    ///     &lt;item name="Volkswagen" class="text" img="vw.png"&gt;
    ///       &lt;item name="Read key" class="data" help="help/read_key.txt"&gt;
    ///         &lt;nodes&gt;&lt;ecu&gt;ATmatch/volkswagen/VW_EGS&lt;/ecu&gt;&lt;fun&gt;0101&lt;/fun&gt;&lt;lic&gt;0101&lt;/lic&gt;&lt;dev&gt;VW_EGS&lt;/dev&gt;&lt;/nodes&gt;
    ///       &lt;/item&gt;
    ///     &lt;/item&gt;
    ///   &lt;/item&gt;
    /// &lt;/menu&gt;
    /// </summary>
    public static class Loader
    {
        internal const string MenuFile = "menual.xml";

        /// <summary>
        /// The top-level items of menual.xml in the given module folder.
        /// </summary>
        public static List<FileItems> LoadFromMenuXml(string path)
        {
            return LoadFromFile(Path.Combine(path, MenuFile));
        }

        /// <summary>
        /// The top-level items of a menu file, or of menual.xml when path is a folder; they get
        /// parent as their Parent. Null when the file is missing or not a menu.
        /// </summary>
        public static List<FileItems> LoadFromFile(string path, FileItems parent = null)
        {
            if (Directory.Exists(path))
            {
                path = Path.Combine(path, MenuFile);
            }
            if (!File.Exists(path))
            {
                return null;
            }
            XmlDocument doc = XmlUtils.Load(path, "menu");
            return doc == null ? null : ReadItems(doc.DocumentElement, parent, path);
        }

        private static List<FileItems> ReadItems(XmlElement element, FileItems parent, string path)
        {
            List<FileItems> items = new List<FileItems>();
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement e = child as XmlElement;
                if (e == null || e.Name != "item")
                {
                    continue;
                }
                FileItems item = new FileItems { Name = e.GetAttribute("name"), FilePath = path, Parent = parent };
                foreach (XmlAttribute a in e.Attributes)
                {
                    item.Attributes[a.Name] = a.Value;
                }
                if (!item.Attributes.ContainsKey(ItemMarks.AttrClass))
                {
                    item.Attributes[ItemMarks.AttrClass] = "";
                }
                XmlElement nodes = e["nodes"];
                if (nodes != null)
                {
                    item.NodesXml = nodes.OuterXml;
                    item.Nodes = new FileNode
                    {
                        Ecu = ReadNode(nodes, "ecu"),
                        FunctionId = ReadNode(nodes, "fun"),
                        License = ReadNode(nodes, "lic"),
                        DevFile = ReadNode(nodes, "dev"),
                        Hdp = ReadNode(nodes, "hdp")
                    };
                }
                item.Children = ReadItems(e, item, path);
                items.Add(item);
            }
            return items;
        }

        private static ItemNode ReadNode(XmlElement nodes, string name)
        {
            XmlElement e = nodes[name];
            return e == null ? null : new ItemNode { Text = e.InnerText.Trim() };
        }
    }
}
