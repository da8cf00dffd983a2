// Stand-in for the listener registry of CCDPDeviceRefDll (the C++/CLI device-link library that
// can't be built here). Messages of the box reach the listeners on one background thread, in the
// order the box sent them, as from a real link; notices raised by the program reach them at once
// on the caller's thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace CCDPDeviceRefDll
{
    public class ListenerManager
    {
        private static readonly ListenerManager mManager = new ListenerManager();

        private readonly List<IListener> mListeners = new List<IListener>();
        private readonly BlockingCollection<Action<IListener>> mQueue = new BlockingCollection<Action<IListener>>();
        private Thread mThread;

        public static ListenerManager manager()
        {
            return mManager;
        }

        public void AddListener(IListener listener)
        {
            lock (mListeners)
            {
                if (!mListeners.Contains(listener))
                {
                    mListeners.Add(listener);
                }
            }
        }

        public void RemoveListener(IListener listener)
        {
            lock (mListeners)
            {
                mListeners.Remove(listener);
            }
        }

        // Starts the receiving thread; until then the box's messages are lost, as on a real link.
        public void StartListen()
        {
            lock (mQueue)
            {
                if (mThread != null)
                {
                    return;
                }
                mThread = new Thread(Dispatch) { IsBackground = true, Name = "device-link" };
                mThread.Start();
            }
        }

        public unsafe void NoticeNotify(int cmd, bool status, sbyte* content)
        {
            string text = Marshal.PtrToStringAnsi((IntPtr) content);
            foreach (var listener in Snapshot())
            {
                listener.process_notify(cmd, status, text);
            }
        }

        // Queues one message of the box for every listener.
        internal void Post(Action<IListener> message)
        {
            if (mThread != null)
            {
                mQueue.Add(message);
            }
        }

        private List<IListener> Snapshot()
        {
            lock (mListeners)
            {
                return new List<IListener>(mListeners);
            }
        }

        private void Dispatch()
        {
            foreach (var message in mQueue.GetConsumingEnumerable())
            {
                foreach (var listener in Snapshot())
                {
                    try
                    {
                        message(listener);
                    }
                    catch (Exception e)
                    {
                        // A failing listener must not stop the link.
                        Console.Error.WriteLine("device-link listener: " + e.Message);
                    }
                }
            }
        }
    }
}
