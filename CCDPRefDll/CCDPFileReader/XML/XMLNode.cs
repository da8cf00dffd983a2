using System.Collections.Generic;
using System.Xml;

namespace CCDPRefDll.CCDPFileReader.XML
{
    /// <summary>
    /// One entry of a car type's function menu. &lt;M&gt; elements are menu levels, &lt;N&gt; elements
    /// the functions that can be started; the root element is &lt;MENU&gt;.
    /// </summary>
    public class XMLNode
    {
        private XMLNodeInfo mInfo;

        public XMLNode()
        {
            Child = new List<XMLNode>();
        }

        /// <summary>
        /// The "name" attribute (the root: its element name); a literal backslash-n marks a line
        /// break.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The "attr" attribute: a help file under the diagnosis folder, or a picture name.
        /// </summary>
        public string Attr { get; set; }

        /// <summary>
        /// True for a function (&lt;N&gt;), false for a menu level.
        /// </summary>
        public bool N { get; set; }

        public XMLNode Parent { get; set; }

        public List<XMLNode> Child { get; set; }

        /// <summary>
        /// The start data of a function; all "" for a menu level.
        /// </summary>
        public XMLNodeInfo GetXmlNodeInfo()
        {
            return mInfo ?? new XMLNodeInfo();
        }

        /// <summary>
        /// Builds the node and its children from an element of the car-type menu.
        /// </summary>
        internal static XMLNode FromElement(XmlElement element, XMLNode parent)
        {
            XMLNode node = new XMLNode
            {
                Value = element.HasAttribute("name") ? element.GetAttribute("name") : element.Name,
                Attr = element.GetAttribute("attr"),
                N = element.Name == "N",
                Parent = parent
            };
            if (node.N)
            {
                node.mInfo = new XMLNodeInfo
                {
                    value = element.GetAttribute("value"),
                    datas = element.GetAttribute("datas"),
                    address = element.GetAttribute("address"),
                    ecu = element.GetAttribute("ecu"),
                    pub = element.GetAttribute("pub")
                };
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement e = child as XmlElement;
                if (e != null)
                {
                    node.Child.Add(FromElement(e, node));
                }
            }
            return node;
        }
    }

    /// <summary>
    /// What a function needs to start: its value, its data (JSON), the node address on the car,
    /// and the module's text tables (ecu, pub).
    /// </summary>
    public class XMLNodeInfo
    {
        public string value = "";
        public string datas = "";
        public string address = "";
        public string ecu = "";
        public string pub = "";
    }

    /// <summary>
    /// One item collected while searching a user guide for a licence.
    /// </summary>
    public class XmlItem
    {
    }
}
