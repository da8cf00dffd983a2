using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.device;
using PC_CCDP.function.popup;
using PC_CCDP.function.popup.helper;
using PC_CCDP.layer;
using Xunit;

namespace PC_CCDP.Tests
{
    public class LayerTests
    {
        [Fact]
        public void ShowButtonsMakesOneButtonPerIdAndAClickReportsItsReply()
        {
            var map = new Dictionary<string, AntistealTxt>
            {
                { "00000001", new AntistealTxt { Name = "Yes" } },
                { IsnStore.SupIdExport, new AntistealTxt { Name = "Export ISN" } },
            };
            var ids = new List<string> { "00000001", "00000002", IsnStore.SupIdExport };
            string reply = null;
            EventHandler onClick = (sender, e) => reply = (string) ((Button) sender).Tag;
            using (var form = new Form())
            {
                var panel = new Panel { Dock = DockStyle.Bottom, Height = 64 };
                panel.Controls.Add(new Label { Dock = DockStyle.Top, Height = 1 });
                form.Controls.Add(panel);
                form.Show();

                // A second notification replaces the buttons of the first.
                PopupHelper.ShowButtons(panel, ids, map, onClick);
                PopupHelper.ShowButtons(panel, ids, map, onClick);

                List<Button> buttons = panel.Controls.OfType<Button>().OrderBy(b => b.Left).ToList();
                Assert.Equal(new[] { "Yes", "00000002", "Export ISN" }, buttons.Select(b => b.Text));
                Assert.Single(panel.Controls.OfType<Label>());
                buttons[0].PerformClick();
                Assert.Equal("00000001", reply);
                buttons[2].PerformClick();
                Assert.Equal(IsnStore.TagExport, reply);
            }
        }

        [Fact]
        public void OpaqueLayerCoversTheControlUntilHidden()
        {
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var panel = new Panel { Dock = DockStyle.Fill };
                panel.Controls.Add(new Label { Dock = DockStyle.Top, Text = "page" });
                form.Controls.Add(panel);
                form.Show();
                var layer = new OpaqueCommand();

                layer.ShowOpaqueLayer(panel, 125, true, "wait");
                Control cover = panel.Controls[0];
                Assert.True(cover.Visible);
                Assert.Equal(panel.ClientRectangle, cover.Bounds);
                Assert.Contains(cover.Controls.OfType<Label>(), l => l.Visible && l.Text == "wait");
                form.ClientSize = new Size(400, 260);
                Assert.Equal(panel.ClientRectangle, cover.Bounds);

                // Hidden without disposing, the same layer comes back.
                layer.HideOpaqueLayer(0, false);
                Assert.False(cover.Visible);
                layer.ShowOpaqueLayer(panel);
                Assert.Same(cover, panel.Controls[0]);
                Assert.True(cover.Visible);

                layer.HideOpaqueLayer();
                Assert.True(cover.IsDisposed);
                Assert.Single(panel.Controls);
            }
        }

        [Fact]
        public void MessageBoxTimeOutClosesItselfAfterItsTime()
        {
            Stopwatch watch = Stopwatch.StartNew();
            new MessageBoxTimeOut();
            Assert.InRange(watch.ElapsedMilliseconds, 2500, 10000);
            Assert.Empty(Application.OpenForms.OfType<MessageForm>());
        }

        [Fact]
        public void QuestionsAnswerTheClickedButtonAndAClosedQuestionIsNoYes()
        {
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    MessageForm box = Application.OpenForms.OfType<MessageForm>().Single();
                    ((Button) box.Controls.Find("No", true)[0]).PerformClick();
                };
                timer.Start();
                Assert.Equal(DialogResult.No, YMessageBox.ShowChooseYesNo("Quit?"));
            }
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    YSelectMessageBox.CloseDialog();
                };
                timer.Start();
                Assert.Equal(DialogResult.Cancel, YSelectMessageBox.ShowChooseYesButtonsEnable("Resend?"));
            }
        }
    }
}
