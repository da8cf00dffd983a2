using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ValtaNo;
using Xunit;

namespace PC_CCDP.Tests
{
    public class ValtaNoTests
    {
        private class RecordingForm : BoxedForm
        {
            public readonly List<object[]> Received = new List<object[]>();
            public int UiThread = Thread.CurrentThread.ManagedThreadId;
            public override void OnInvokeMessage(int what, params object[] param)
            {
                Assert.Equal(UiThread, Thread.CurrentThread.ManagedThreadId);
                Received.Add(new object[] { what, param });
            }
            public void SendCommon() => HandleMessage(WhatCommon);
        }

        [Fact]
        public void BoxedFormPostsMessagesToTheUiThreadAndDropsWhatCommon()
        {
            using (var form = new RecordingForm())
            {
                form.HandleMessage(1, "before handle");
                form.CreateControl();
                var handle = form.Handle;
                var sender = new Thread(() => { form.SendCommon(); form.HandleMessage(7, "a", 3); });
                sender.Start();
                sender.Join();
                Application.DoEvents();
                Assert.Single(form.Received);
                Assert.Equal(7, form.Received[0][0]);
                object[] param = (object[])form.Received[0][1];
                Assert.Equal("a", form.GetParam<string>(0, param));
                Assert.Equal(3, form.GetParam<int>(1, param));
                Assert.Null(form.GetParam<string>(2, param));
                Assert.Throws<InvalidCastException>(() => form.GetParam<string>(1, param));
            }
        }

        [Fact]
        public void LabelTextAuthorGrowsForWrappedText()
        {
            using (var label = new CLabelTextAuthor())
            {
                label.parentWidth = 200;
                int height = GetLineHeight(label);
                // A text that fits keeps one line, so the lines under it stay in the row
                label.LeftText = "模块名称: 发动机";
                Assert.Equal(height, GetLineHeight(label));
                label.LeftText = "one two three four five six seven eight nine ten";
                int grown = GetLineHeight(label);
                Assert.True(grown >= height * 2);
                // Set again, as each refresh of the list does, it keeps its height
                label.LeftText = "one two three four five six seven eight nine ten";
                Assert.Equal(grown, GetLineHeight(label));
                label.ShowText = false;
                Assert.Equal(75, label.Height);
            }
        }

        private static int GetLineHeight(CLabelTextAuthor label)
        {
            var field = typeof(CLabelTextAuthor).GetField("labelLeftText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return ((Control)field.GetValue(label)).Height;
        }

        [Fact]
        public void StatusLabelCentresItsMarks()
        {
            using (var status = new CYDADEXStatusLabel { Width = 480 })
            {
                status.MarkCount = 5;
                var field = typeof(CYDADEXStatusLabel).GetField("mStartX", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.Equal(207, field.GetValue(status));
            }
        }
    }
}
