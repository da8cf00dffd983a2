/*
 * Base form that turns messages posted from any thread into calls on the form's UI thread.
 * HandleMessage and InvokeMessage queue the message with BeginInvoke, and InnerInvokeMessage then
 * passes it to OnInvokeMessage, which subclasses override. Messages whose code is WhatCommon are
 * dropped before they reach OnInvokeMessage. GetParam reads typed values back out of the message
 * arguments.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CCDPBaseControl;
using System.ComponentModel;

namespace ValtaNo
{
    public class BoxedForm : Form
    {
        protected delegate void DeleHandleMessage(int what, params object[] param);
        private readonly IContainer components;
        /// <summary>
        /// Reserved message code that InnerInvokeMessage filters out, so OnInvokeMessage never sees
        /// it.
        /// </summary>
        protected const Int32 WhatCommon = 0xFF01;
        protected BoxedForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns default(T) when index is negative, param is null or index is past the end, e.g.
        /// GetParam&lt;int&gt;(2, a, b) gives 0; an element of another type makes the cast throw.
        /// </summary>
        public T GetParam<T>(Int32 index, params Object[] param)
        {
            if (index < 0 || param == null || param.Length <= index)
                return default(T);
            return (T)param[index];
        }

        /// <summary>
        /// Only acts when item is an ItemControl; any other object, or null, is ignored.
        /// </summary>
        public void ShowWorkingCircle(object item, Int32 timeout = 5000, Int32 x = -1, Int32 y = -1)
        {
            var ic = item as ItemControl;
            if (ic != null)
                ic.StartWork(timeout, x, y);
        }
        public void HideWorkingCircle(object item)
        {
            var ic = item as ItemControl;
            if (ic != null)
                ic.StopWork();
        }
        public virtual void OnEnter(Dictionary<string, Object> param)
        {

        }

        public virtual void OnInvokeMessage(Int32 what, params Object[] param)
        {
        }

        public void HandleMessage(Int32 what, params Object[] param)
        {
            this.InvokeMessage(what, param);
        }

        /// <summary>
        /// Returns without queuing when the handle does not exist yet or the form is disposed, and
        /// any exception thrown while posting is swallowed, so callers never see a failure.
        /// </summary>
        public void InvokeMessage(Int32 what, params Object[] param)
        {
            try
            {
                if (!this.IsHandleCreated || this.IsDisposed )
                    return;

                DeleHandleMessage dele = new DeleHandleMessage(InnerInvokeMessage);

                // BeginInvoke returns at once; the param array travels as one element so that
                // InnerInvokeMessage receives it as its params array.
                this.BeginInvoke(dele, new object[] { what, param });
            }
            catch (Exception)
            {
                //Do nothing here
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InnerInvokeMessage(Int32 what, params Object[] param)
        {
            if (what != WhatCommon)
            {
                OnInvokeMessage(what, param);
            }
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BoxedForm
            // 
            this.ClientSize = new System.Drawing.Size(463, 582);
            this.Name = "BoxedForm";
            this.Text = "Boxed";
            this.ResumeLayout(false);

        }
    }
}
