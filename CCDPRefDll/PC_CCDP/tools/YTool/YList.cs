using System.Collections.Generic;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    /// <summary>
    /// Safe reads from lists: an index outside the list gives the default.
    /// </summary>
    public static class YList
    {
        public static T GetValue<T>(this List<T> list, int index, T defaultValue = default(T))
        {
            if (list == null || index < 0 || index >= list.Count)
            {
                return defaultValue;
            }
            return list[index];
        }

        /// <summary>
        /// "" outside the list or for a null item.
        /// </summary>
        public static string GetString(List<string> list, int index)
        {
            return GetValue(list, index, "") ?? "";
        }
    }
}
