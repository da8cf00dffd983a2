/*
 * Process-wide singleton that passes a message count on to subscribers: a caller gives the number
 * to SetMessageCount, and every handler on OnMessageCount receives it.
 */
namespace PC_CCDP.tech.chat
{
    /// <summary>
    /// <para>消息监听器</para>
    /// </summary>
    public class ChatMessageListener
    {
        public static ChatMessageListener Listener { get { return MListener; } }

        public delegate void DelegateRongMessageCount(int count);
        public event DelegateRongMessageCount OnMessageCount;

        public void SetMessageCount(int count)
        {
            // The null-conditional call skips the raise when no handler is attached, so setting a
            // count with no subscribers does nothing.
            OnMessageCount?.Invoke(count);
        }

        private ChatMessageListener() { }
        private static readonly ChatMessageListener MListener = new ChatMessageListener();
    }
}
