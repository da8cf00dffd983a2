// Stand-in for the listener base class of CCDPDeviceRefDll (the C++/CLI device-link library that
// can't be built here). Listeners added to ListenerManager get the box's messages through these.
namespace CCDPDeviceRefDll
{
    public abstract class IListener
    {
        // A status step of the link, with its message (JSON text or plain text, see DeviceInterface).
        public virtual void process_important(EBusinessLevel level, EBusinessStep step, string msg)
        {
        }

        // A notice raised by the program itself through ListenerManager.NoticeNotify.
        public virtual void process_notify(int cmd, bool status, string content)
        {
        }

        // A frame the box sent during a device function, as hex text.
        public virtual void process_dev(string hex)
        {
        }

        // A failure of the link during a step.
        public virtual void process_error(EBusinessError error, EBusinessStep step, string msg)
        {
        }
    }
}
