using System;
using System.ComponentModel;
using System.Diagnostics;
using CCDPRefDll.PC_CCDP.log;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YCommand
    {
        /// <summary>
        /// Ends every running process of that name (without ".exe").
        /// </summary>
        public static void CloseProcess(string processName)
        {
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception e) when (e is Win32Exception || e is InvalidOperationException)
                {
                    // Already gone, or not ours to end.
                    PCLogger.warn("cannot end " + processName, e);
                }
                finally
                {
                    process.Dispose();
                }
            }
        }
    }
}
