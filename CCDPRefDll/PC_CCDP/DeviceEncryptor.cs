using System.Threading;
using CCDPRefDll.PC_CCDP.device;

namespace CCDPRefDll.PC_CCDP
{
    /// <summary>
    /// Has the bound box encrypt or decrypt a block (hex); the box answers through the device
    /// link's notice 65535 (DeviceInterface.EncryptNotify) with the result in hex.
    /// </summary>
    public static class DeviceEncryptor
    {
        public static EncryptorImpl Encryptor { get; } = new EncryptorImpl();

        /// <summary>
        /// Start asks the box and asks again every two seconds (at most five times) until Stop,
        /// since a request over the link can be lost.
        /// </summary>
        public class EncryptorImpl
        {
            private const int Period = 2000;
            private const int MaxTries = 5;

            private readonly object mLock = new object();
            private Timer mTimer;
            // Identifies the current request, so a tick of a stopped timer asks nothing
            private object mToken;
            private string mContent;
            private int mTries;

            public void Start(string content)
            {
                lock (mLock)
                {
                    Stop();
                    mContent = content;
                    mTries = 0;
                    mToken = new object();
                    mTimer = new Timer(Ask, mToken, 0, Period);
                }
            }

            public void Stop()
            {
                lock (mLock)
                {
                    mToken = null;
                    if (mTimer != null)
                    {
                        mTimer.Dispose();
                        mTimer = null;
                    }
                }
            }

            private void Ask(object state)
            {
                string content;
                lock (mLock)
                {
                    if (state != mToken)
                    {
                        return;
                    }
                    if (++mTries > MaxTries)
                    {
                        Stop();
                        return;
                    }
                    content = mContent;
                }
                DeviceManager.Manager.Device.business_encrypt(content);
            }
        }
    }
}
