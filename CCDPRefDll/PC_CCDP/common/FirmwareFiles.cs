using System;
using System.IO;

namespace CCDPRefDll.PC_CCDP.common
{
    public static class FirmwareFiles
    {
        /// <summary>
        /// Removes the firmware files of earlier versions: everything in the firmware folder but
        /// the current firmware file.
        /// </summary>
        public static void DeleteFirmwareFiles()
        {
            string current = Path.GetFullPath(Resource.GetWebFirmwareFile());
            string folder = Path.GetDirectoryName(current);
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                if (!string.Equals(Path.GetFullPath(file), current, StringComparison.OrdinalIgnoreCase))
                {
                    File.Delete(file);
                }
            }
        }
    }
}
