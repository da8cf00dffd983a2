using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using ValtaNo.ex;
using Xunit;
using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;

namespace PC_CCDP.Tests
{
    public class ControlsTests
    {
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // Raises the control's own event handler the way a mouse event does.
        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static void Click(Control control, MouseButtons button)
        {
            Raise(control, "OnMouseClick", new MouseEventArgs(button, 1, 5, 5, 0));
        }

        [Fact]
        public void BottomBarClickReportsTheItemIdAfterMovingTheFocus()
        {
            using (var bottom = new CBottom())
            {
                var ids = new[] { bottom.BoxItemId, bottom.TechItemId, bottom.MessageItemId, bottom.MineItemId, bottom.LearnItemId };
                Assert.Equal(5, ids.Distinct().Count());
                var clicked = new List<int>();
                int focusedInHandler = -1;
                bottom.OnItemClick += id => { clicked.Add(id); focusedInHandler = bottom.CurrentItem; };

                Item message = Field<Item>(bottom, "itemMessage");
                Click(message, MouseButtons.Left);
                Assert.Equal(new[] { bottom.MessageItemId }, clicked);
                Assert.Equal(bottom.MessageItemId, focusedInHandler);

                bottom.SetFocused(bottom.BoxItemId);
                Assert.Equal(bottom.BoxItemId, bottom.CurrentItem);
                Assert.NotEqual(Field<Item>(bottom, "itemBox").ForeColor, message.ForeColor);
            }
        }

        [Fact]
        public void BottomBarBadgeShowsTheUnreadCount()
        {
            using (var bottom = new CBottom())
            {
                Label tip = Field<Label>(bottom, "labelTip");
                Assert.False(tip.Visible);
                bottom.TipMessage(3);
                Assert.True(tip.Visible);
                Assert.Equal("3", tip.Text);
                bottom.TipMessage(120);
                Assert.Equal("99+", tip.Text);
                bottom.TipMessage(0);
                Assert.False(tip.Visible);
            }
        }

        [Fact]
        public void TitleBuilderCallsBackWithTheClickedItemAndModifiesTheRightText()
        {
            using (var title = new CTitle { Size = new Size(480, 48) })
            using (var image = new Bitmap(20, 20))
            {
                var calls = new List<string>();
                title.Xbuilder.SetTitle("Caption", 128, 128)
                    .SetLeftImage(image, 20, (it, lf) => { calls.Add("back " + lf); return true; })
                    .SetRightText("Searching", 12, (it, lf) => { calls.Add(it.Text + " " + lf); return true; })
                    .Build();
                Panel left = Field<Panel>(title, "panelLeft");
                Panel right = Field<Panel>(title, "panelRight");
                Assert.Equal(128, left.Width);
                Click(left.Controls.OfType<Item>().Single(), MouseButtons.Left);
                Item rightText = right.Controls.OfType<Item>().Single();
                Click(rightText, MouseButtons.Right);
                Assert.Equal(new[] { "back True", "Searching False" }, calls);

                // PageBox: the status replaces the text of the same item, which stays clickable.
                title.Xbuilder.ModifyRightText("Bound");
                Assert.Same(rightText, right.Controls.OfType<Item>().Single());
                Click(rightText, MouseButtons.Left);
                Assert.Equal("Bound True", calls.Last());

                // PageMineAuthor: RemoveAll keeps only the title.
                title.RemoveAll();
                Assert.Empty(left.Controls.OfType<Item>());
                Assert.Equal("Caption", Field<Label>(title, "labelTitle").Text);

                // PageBusiness: a bar built without right text gets one for the voltage; empty
                // hides it.
                title.Xbuilder.SetLeftImage(image, 20, (it, lf) => true).Build();
                title.Xbuilder.ModifyRightText("12.5 v");
                Item voltage = right.Controls.OfType<Item>().Single();
                Assert.Equal("12.5 v", voltage.Text);
                Assert.True(voltage.Visible);
                title.Xbuilder.ModifyRightText("");
                Assert.False(voltage.Visible);
            }
        }

        [Fact]
        public void ListEntriesReportClicksKeepTheirRightTextAndFitTheirHeight()
        {
            using (var entry = new CLabelTextText { Size = new Size(400, 64) })
            {
                var clicks = new List<bool>();
                int entered = 0;
                entry.OnItemClick += (item, left) => { Assert.Same(entry, item); clicks.Add(left); };
                entry.MouseEnter += (s, e) => entered++;
                // PageBusiness: a click on the help text opens the help; without help the whole
                // entry opens the item.
                Label help = Field<Label>(entry, "labelRightText");
                entry.RightText = "Help";
                Click(entry.labelLeftText, MouseButtons.Left);
                Click(help, MouseButtons.Left);
                entry.RightText = "";
                Click(help, MouseButtons.Left);
                Assert.Equal(new[] { true, false, true }, clicks);

                // PageLang: a share above 1 still leaves the tick its room.
                entry.LeftWidthPercent = 1.014052F;
                entry.RightText = "√";
                Assert.InRange(entry.labelLeftText.Width, 300, 399);
                entry.LeftWidthPercent = 0.6f;
                Assert.Equal(240, entry.labelLeftText.Width);

                Panel panel = Field<Panel>(entry, "panelContainer");
                Raise(entry.labelLeftText, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(1, entered);
                Assert.Equal(YColor.ItemColor.HoverColor, panel.BackColor);
                Raise(entry.labelLeftText, "OnMouseLeave", EventArgs.Empty);
                entry.ItemBackgroundColor = Color.LightBlue;
                Assert.Equal(Color.LightBlue, panel.BackColor);
            }

            using (var phone = new CText2Text { LeftText = "phone", TopText = "10.0.0.2" })
            {
                int clicks = 0;
                phone.OnItemClick += it => { Assert.Same(phone, it); clicks++; };
                Label text = Field<Label>(phone, "labelLeftText");
                Raise(text, "OnClick", EventArgs.Empty);
                // PageRemote: while connecting, further clicks are not passed on.
                phone.StartTimeConsumingOperation(100, 5000, 1);
                Raise(text, "OnClick", EventArgs.Empty);
                phone.StopTimeConsumingOperation();
                Raise(text, "OnClick", EventArgs.Empty);
                Assert.Equal(2, clicks);
            }

            using (var font = new Font(FontFamily.GenericSansSerif, 12F))
            using (var label = new CLabelAutoScrollEx { Size = new Size(200, 29), TextFont = font, PaddingTop = 3, PaddingBottom = 3, LineSpace = 4 })
            {
                var reported = new List<int>();
                label.OnSizeAdjust += (item, height) => reported.Add(height);
                label.MainText = "short";
                int oneLine = label.Height;
                // Popup_0A/0B grow by the reported height: words and Chinese both wrap.
                label.MainText = string.Join(" ", Enumerable.Repeat("word", 40));
                Assert.True(label.Height > oneLine);
                Assert.Equal(0, (label.Height - oneLine) % (font.Height + 4));
                Assert.Equal(label.Height, reported.Last());
                label.MainText = new string('测', 60);
                Assert.True(label.Height > oneLine);
                label.MainText = "short";
                Assert.Equal(oneLine, reported.Last());
            }
        }
    }
}
