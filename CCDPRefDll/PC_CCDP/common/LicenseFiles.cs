using System.Collections.Generic;
using System.IO;
using CCDPRefDll.CCDPFileReader.cfg.staticpage;

namespace CCDPRefDll.PC_CCDP.common
{
    public static class LicenseFiles
    {
        /// <summary>
        /// The name of the module whose menu (a menual.xml under the business folder) has a
        /// function needing this licence; a function without &lt;lic&gt; needs its function id. ""
        /// when no local menu has it.
        /// </summary>
        public static string LicenseModuleName(string license)
        {
            string root = Resource.GetWebBusiness();
            if (string.IsNullOrEmpty(license) || !Directory.Exists(root))
            {
                return "";
            }
            foreach (string file in Directory.GetFiles(root, Loader.MenuFile, SearchOption.AllDirectories))
            {
                List<FileItems> modules = Loader.LoadFromFile(file);
                if (modules == null)
                {
                    continue;
                }
                foreach (FileItems module in modules)
                {
                    if (NeedsLicense(module, license))
                    {
                        return module.Name.Replace("\\n", " ");
                    }
                }
            }
            return "";
        }

        private static bool NeedsLicense(FileItems item, string license)
        {
            FileNode nodes = item.Nodes;
            ItemNode lic = nodes == null ? null : (nodes.License != null && !string.IsNullOrEmpty(nodes.License.Text) ? nodes.License : nodes.FunctionId);
            if (lic != null && lic.Text == license)
            {
                return true;
            }
            return item.Children.Exists(c => NeedsLicense(c, license));
        }
    }
}
