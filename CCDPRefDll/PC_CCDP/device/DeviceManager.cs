using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.PC_CCDP.device
{
    /// <summary>
    /// The program's one link to the box: the device object, the bind state it follows from the
    /// link's messages, and what the pages hand on to a device function.
    /// </summary>
    public class DeviceManager
    {
        private static readonly DeviceManager mManager = new DeviceManager();

        // Set while the box loads a function's program; a repeated loader status is expected then
        public bool mIsJumpingApp;

        // Set when the server lists no licence for the function
        public bool mLocNotFound;

        private DeviceManager()
        {
            Device = new DeviceInterface();
            BlueTooth = new BlueToothManager();
            IsBindStatusNone = true;
            ListenerManager.manager().AddListener(new StatusListener(this));
        }

        public static DeviceManager Manager
        {
            get { return mManager; }
        }

        public DeviceInterface Device { get; }

        public BlueToothManager BlueTooth { get; }

        // The function chosen in the menus, for the business page
        public string BusinessCarType { get; set; }

        public string BusinessDevFile { get; set; }

        public string BusinessFunctionId { get; set; }

        public string BusinessLicense { get; set; }

        public string BusinessMenual { get; set; }

        public string BusinessModuleName { get; set; }

        public string BusinessXml { get; set; }

        // The box holds the program of function LoadDevName
        public bool HasLoadDev { get; set; }

        public string LoadDevName { get; set; }

        // No box is bound
        public bool IsBindStatusNone { get; set; }

        // The bound box answered from its loader (BindBios)
        public bool IsBindStatusBios { get; set; }

        // The node the started function diagnoses ("00.40.00.12"), from the box's start frame
        public string NodeAddress { get; set; }

        // The box a bind asked to keep (Device.broadcast_bind_once binds it again)
        internal string KeptDeviceId { get; private set; }

        internal string KeptIp { get; private set; }

        internal int KeptPort { get; private set; }

        public void AddListener(IListener listener)
        {
            ListenerManager.manager().AddListener(listener);
        }

        public void RemoveListener(IListener listener)
        {
            ListenerManager.manager().RemoveListener(listener);
        }

        /// <summary>
        /// Connects to the box at ip:port, loads the function's program (devFile, with its licence
        /// and node list) and starts diagnosis; the box answers with the start frame.
        /// </summary>
        public void StartDevice(string ip, int port, string license, string devFile, string xml)
        {
            NodeAddress = "";
            Device.business_start(ip, port, license, devFile, xml);
        }

        internal void KeepBind(string deviceId, string ip, int port)
        {
            KeptDeviceId = deviceId;
            KeptIp = ip;
            KeptPort = port;
        }

        /// <summary>
        /// Follows the bind state and the start frame (51 04 + node address bytes).
        /// </summary>
        private class StatusListener : IListener
        {
            private readonly DeviceManager mOwner;

            public StatusListener(DeviceManager owner)
            {
                mOwner = owner;
            }

            public override void process_important(EBusinessLevel level, EBusinessStep step, string msg)
            {
                if (step == EBusinessStep.Bind || step == EBusinessStep.BindBios)
                {
                    mOwner.IsBindStatusNone = false;
                    mOwner.IsBindStatusBios = step == EBusinessStep.BindBios;
                }
                else if (step == EBusinessStep.Unbind || step == EBusinessStep.LostLinkSure || step == EBusinessStep.BindFailTwice)
                {
                    mOwner.IsBindStatusNone = true;
                    mOwner.IsBindStatusBios = false;
                }
            }

            public override void process_dev(string hex)
            {
                CCDPRefDll.tools.Device.DeviceFrameInfo frame = CCDPRefDll.tools.Device.GetDeviceFrameInfo(hex);
                if (frame.mark1 == 0x51 && frame.mark2 == 0x04)
                {
                    mOwner.NodeAddress = string.Join(".", System.Array.ConvertAll(frame.buffer, YHex.ByteToHex));
                }
            }
        }
    }
}
