using System;
using System.Threading;

namespace PC_CCDP.thread
{
    /// <summary>
    /// Runs a piece of work off the UI thread and hands its result back on the thread that started it.
    /// </summary>
    public static class Tasks
    {
        public static void StartTask(object param, Func<object, object> work, Action<object> done, object state)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(s =>
            {
                object result = work(param);
                if (done == null)
                    return;
                if (context != null)
                    context.Post(r => done(r), result);
                else
                    done(result);
            }, state);
        }
    }
}
