using System.Xml;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.tools.xml;
using PC_CCDP.function.hex;

namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// Reads a pin description file of the IC editor (the format PinInformation documents):
    /// &lt;XDocument&gt;&lt;PinInformation PinName="" Voltage="5V0" PinTotal="8"&gt;&lt;PinItem Number="1"
    /// Name="CAN+" Mark="" Class="00" StatusOffset="1"/&gt;...&lt;HelpPath&gt;&lt;PinItem Name="Help1"
    /// Path="..."/&gt;&lt;/HelpPath&gt;&lt;/PinInformation&gt;&lt;/XDocument&gt;
    /// </summary>
    public static class PinReader
    {
        /// <summary>
        /// The description, or null when the file is not XML or has no PinInformation.
        /// </summary>
        public static PinInformation Read(string path)
        {
            XmlDocument doc = XmlUtils.Load(path, "pin file");
            XmlElement info = doc == null ? null : doc.GetElementsByTagName("PinInformation")[0] as XmlElement;
            if (info == null)
            {
                return null;
            }
            PinInformation pins = new PinInformation
            {
                PinName = info.GetAttribute("PinName"),
                Voltage = info.GetAttribute("Voltage"),
                PinTotal = YParser.ParseToInt(info.GetAttribute("PinTotal"))
            };
            foreach (XmlNode node in info.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null)
                {
                    continue;
                }
                if (e.Name == "PinItem")
                {
                    pins.PinItems.Add(new PinItem
                    {
                        Number = YParser.ParseToInt(e.GetAttribute("Number")),
                        Name = e.GetAttribute("Name"),
                        Mark = e.GetAttribute("Mark"),
                        Clase = e.GetAttribute("Class"),
                        StatusOffset = YParser.ParseToInt(e.GetAttribute("StatusOffset"))
                    });
                }
                else if (e.Name == "HelpPath")
                {
                    foreach (XmlElement help in e.GetElementsByTagName("PinItem"))
                    {
                        pins.HelpPath[help.GetAttribute("Name")] = help.GetAttribute("Path");
                    }
                }
            }
            return pins;
        }
    }
}
