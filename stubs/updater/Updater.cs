// Stand-in for PC-Update.exe, the program's updater (another program, which can't be had here).
// When the user takes a new version, MainFrame copies it to PC-Update2.exe beside PC_CCDP.exe,
// starts the copy and exits. It says what it would update and from where: PC_CCDP.exe in its own
// folder, from the version folder CCDP_Web/<Language>/Version/PC/ of the diagnosis server that
// settings.txt there names (Server.Host/Port, or DefaultServer.Host/Port when unset).
using System;
using System.IO;
using System.Linq;

namespace Updater
{
    public static class Program
    {
        public static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var settings = File.ReadAllLines(Path.Combine(folder, "settings.txt"))
                .Where(l => !l.TrimStart().StartsWith("#")).Select(l => l.Split(new[] { '=' }, 2))
                .Where(kv => kv.Length == 2 && kv[1].Trim().Length > 0).ToDictionary(kv => kv[0].Trim(), kv => kv[1].Trim());
            Func<string, string> server = key => settings.ContainsKey("Server." + key) ? settings["Server." + key] : settings["DefaultServer." + key];
            string language = settings.ContainsKey("Language") ? settings["Language"] : "zh-cn";
            Console.WriteLine("PC-Update: would update {0} from http://{1}:{2}/CCDPWebServer/CCDP_Web/{3}/Version/PC/",
                Path.Combine(folder, "PC_CCDP.exe"), server("Host"), server("Port"), language);
        }
    }
}
