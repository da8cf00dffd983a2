using System.Collections.Generic;
using System.IO;
using System.Xml;
using CCDPRefDll.CCDPFileReader.ECU;
using CCDPRefDll.CCDPFileReader.XML;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.tools.xml;

namespace CCDPRefDll.PC_CCDP.device
{
    /// <summary>
    /// The diagnosis data of the module in use. A car type is a folder under the diagnosis folder
    /// (e.g. ATmatch/volkswagen/VW_EGS) holding its function menu menu.xml and its text tables
    /// (pub.txt for the shared texts, one ECU table such as 40000000.txt). Missing files are
    /// fetched from the diagnosis server when online.
    /// </summary>
    public static class DiagnosisResource
    {
        public static class MResource
        {
            private const string CarTypeFile = "menu.xml";

            private static readonly object Lock = new object();
            private static XMLNode mCarType;
            private static Dictionary<string, string> mPubTexts = new Dictionary<string, string>();
            private static Dictionary<string, string> mEcuTexts = new Dictionary<string, string>();

            /// <summary>
            /// Loads the function menu of the car type; without a readable menu QueryCarType finds
            /// nothing.
            /// </summary>
            public static void SetCarTypeResource(string carType)
            {
                mCarType = null;
                string file = Path.Combine(CarTypeFolder(carType), CarTypeFile);
                if (!Fetch(file))
                {
                    return;
                }
                XmlDocument doc = XmlUtils.Load(file, "car type menu");
                if (doc != null)
                {
                    mCarType = XMLNode.FromElement(doc.DocumentElement, null);
                }
            }

            /// <summary>
            /// The menu level reached by following the titles from the root ("MENU") down, or null.
            /// </summary>
            public static XMLNode QueryCarType(List<string> parents)
            {
                XMLNode node = mCarType;
                if (node == null || parents.Count == 0 || node.Value != parents[0])
                {
                    return null;
                }
                for (int i = 1; i < parents.Count && node != null; i++)
                {
                    node = node.Child.Find(c => c.Value == parents[i]);
                }
                return node;
            }

            /// <summary>
            /// Loads the shared and the ECU text table of the car type; a missing table is empty.
            /// </summary>
            public static void SetResource(string carType, string pub, string ecu)
            {
                string folder = CarTypeFolder(carType);
                Dictionary<string, string> pubTexts = ReadTexts(folder, pub);
                Dictionary<string, string> ecuTexts = ReadTexts(folder, ecu);
                lock (Lock)
                {
                    mPubTexts = pubTexts;
                    mEcuTexts = ecuTexts;
                }
            }

            /// <summary>
            /// The text of a 4-byte text id (8 hex digits): the ECU table first, then the shared
            /// one. IC chip programs have no car ECU, so asIc looks in the shared table only. Null
            /// when no table holds the id.
            /// </summary>
            internal static string QueryText(string id, bool asIc)
            {
                string key = (id ?? "").ToUpperInvariant();
                string text;
                lock (Lock)
                {
                    if (!asIc && mEcuTexts.TryGetValue(key, out text))
                    {
                        return text;
                    }
                    return mPubTexts.TryGetValue(key, out text) ? text : null;
                }
            }

            private static string CarTypeFolder(string carType)
            {
                return Path.Combine(Resource.GetWebDiagnosisPath(), (carType ?? "").TrimStart('/', '\\'));
            }

            private static Dictionary<string, string> ReadTexts(string folder, string name)
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                string file = Path.Combine(folder, name ?? "");
                if (string.IsNullOrEmpty(name) || !Fetch(file))
                {
                    return texts;
                }
                ECUReader.ReadTxt(file, (number, columns) =>
                {
                    if (columns.Length > 1)
                    {
                        texts[columns[0].Trim().ToUpperInvariant()] = columns[1].Replace("\\n", "\n");
                    }
                });
                return texts;
            }

            private static bool Fetch(string file)
            {
                return File.Exists(file) || (YCache.Cache.Online && ResourceDownloader.DownloadResource(file));
            }
        }
    }
}
