using System.Collections.Generic;

namespace CCDPRefDll.CCDPFileReader.cfg.staticpage
{
    /// <summary>
    /// One &lt;item&gt; of a module menu (menual.xml): a menu level, or with Nodes a function.
    /// </summary>
    public class FileItems
    {
        public FileItems()
        {
            Children = new List<FileItems>();
            Attributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// The caption; a literal backslash-n marks a line break.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The menu file this item was read from.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The &lt;nodes&gt; element as XML text, handed to the box when the function starts; null
        /// for menu levels.
        /// </summary>
        public string NodesXml { get; set; }

        public FileItems Parent { get; set; }

        public List<FileItems> Children { get; set; }

        /// <summary>
        /// The function's files; null for menu levels.
        /// </summary>
        public FileNode Nodes { get; set; }

        /// <summary>
        /// Every attribute of the item; "class" is always there ("" when the file has none).
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// False until a page that filters the menu marks the item as shown.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// The attribute's value, or "" when the item has none.
        /// </summary>
        public string Attr(string name)
        {
            string value;
            return Attributes.TryGetValue(name, out value) ? value : "";
        }
    }

    /// <summary>
    /// The &lt;nodes&gt; of a function item: &lt;ecu&gt; car type, &lt;fun&gt; function id, &lt;lic&gt; licence,
    /// &lt;dev&gt; device file, &lt;hdp&gt; folder on the phone. Missing elements are null.
    /// </summary>
    public class FileNode
    {
        public ItemNode Ecu { get; set; }
        public ItemNode FunctionId { get; set; }
        public ItemNode License { get; set; }
        public ItemNode DevFile { get; set; }
        public ItemNode Hdp { get; set; }
    }

    /// <summary>
    /// The text of one element of &lt;nodes&gt;.
    /// </summary>
    public class ItemNode
    {
        public string Text { get; set; }
    }
}
