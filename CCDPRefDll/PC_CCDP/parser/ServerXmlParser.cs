using System.Collections.Generic;
using System.IO;
using System.Xml;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.tools.xml;

namespace CCDPRefDll.PC_CCDP.parser
{
    /// <summary>
    /// Reads the list of diagnosis servers (the server settings file the diagnosis server hands out):
    /// &lt;servers&gt;
    ///   &lt;server name="Local" host="127.0.0.1" port="8090"/&gt;
    /// &lt;/servers&gt;
    /// </summary>
    public static class ServerXmlParser
    {
        /// <summary>
        /// The servers of the local copy, in file order; empty when the file is missing or broken.
        /// An entry without a valid port is skipped.
        /// </summary>
        public static List<YServer> Parse()
        {
            List<YServer> servers = new List<YServer>();
            string file = Resource.GetServerSettingFile();
            if (!File.Exists(file))
            {
                return servers;
            }
            XmlDocument doc = XmlUtils.Load(file, "server list");
            if (doc == null)
            {
                return servers;
            }
            foreach (XmlElement e in doc.GetElementsByTagName("server"))
            {
                int port;
                if (int.TryParse(e.GetAttribute("port"), out port))
                {
                    servers.Add(new YServer { Name = e.GetAttribute("name"), Host = e.GetAttribute("host"), Port = port });
                }
            }
            return servers;
        }
    }
}
