using System;

namespace PC_CCDP.web
{
    /// <summary>
    /// The object bound into the pages as "Fn" (camel-casing off, so script calls the methods by
    /// these names). Each page hands its own handler to the constructor; script calls arrive off
    /// the UI thread, so the handlers post them on.
    /// </summary>
    public class JavascriptFunctions
    {
        private readonly Action<string, string> mFromJs;

        private readonly Action<string, string, string> mContact;

        public JavascriptFunctions(Action<string, string> fromJs)
        {
            mFromJs = fromJs;
        }

        public JavascriptFunctions(Action<string, string, string> contact)
        {
            mContact = contact;
        }

        /// <summary>
        /// Fn.FromJs(mark, content): a command of the page, e.g. ('noticeApp', 'created').
        /// </summary>
        public void FromJs(string mark, string content)
        {
            mFromJs?.Invoke(mark, content);
        }

        /// <summary>
        /// Fn.Contact(mark, id, name): the contact picked on the contact page, mark being
        /// 'contactFriend' or 'contactGroup'.
        /// </summary>
        public void Contact(string mark, string id, string name)
        {
            mContact?.Invoke(mark, id, name);
        }
    }
}
