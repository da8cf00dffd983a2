using System;
using CCDPDeviceRefDll;

namespace PC_CCDP.tech.STechnician
{
    /// <summary>
    /// Hands the device link's notices (e.g. 65535, the box's answer to an encrypt request) to
    /// the technician pages through OnImportant(command, content).
    /// </summary>
    public static class Technician
    {
        private static readonly NoticeListener mListener = new NoticeListener();

        public static event Action<int, string> OnImportant;

        // Adding twice keeps one listener
        public static void RegisterListener()
        {
            ListenerManager.manager().AddListener(mListener);
        }

        private class NoticeListener : IListener
        {
            // A failed notice carries no answer, so it is not handed on
            public override void process_notify(int cmd, bool status, string content)
            {
                if (status)
                {
                    OnImportant?.Invoke(cmd, content);
                }
            }
        }
    }
}
