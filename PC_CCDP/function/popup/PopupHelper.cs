using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.device;
using PC_CCDP.function.popup.helper;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// The reply buttons of the device popups.
    /// </summary>
    public static class PopupHelper
    {
        private const string LinkId = "FFFFFFFF";

        private const int ButtonHeight = 32;
        private const int MinButtonWidth = 90;
        private const int Spacing = 10;

        /// <summary>
        /// One button per text id, in the ids' order from left to right, right-aligned in the
        /// panel. Name is the id; Tag is what the popup replies: the id, Export/Import for the ISN
        /// ids, or for the link id (FFFFFFFF, shown as Help) the address its text holds. Text is
        /// the id's text, or the id when the map has none. Buttons of an earlier call go first.
        /// </summary>
        public static void ShowButtons(Panel panel, List<string> ids, Dictionary<string, AntistealTxt> map, EventHandler onClick)
        {
            for (int i = panel.Controls.Count - 1; i >= 0; i--)
            {
                if (panel.Controls[i] is Button)
                {
                    panel.Controls[i].Dispose();
                }
            }

            int right = panel.ClientSize.Width - Spacing;
            for (int i = ids.Count - 1; i >= 0; i--)
            {
                string id = ids[i];
                AntistealTxt txt;
                string text = map.TryGetValue(id, out txt) ? txt.Name : id;

                Button button = new Button();
                button.Name = id;
                button.Tag = ButtonTag(id, text);
                button.Text = string.Equals(id, LinkId, StringComparison.OrdinalIgnoreCase) ? YTextMap.Get(YStrings.Business.Help) : text;
                button.Size = new Size(Math.Max(MinButtonWidth, TextRenderer.MeasureText(button.Text, panel.Font).Width + 24), ButtonHeight);
                right -= button.Width;
                button.Location = new Point(right, (panel.ClientSize.Height - ButtonHeight) / 2);
                right -= Spacing;
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                button.Click += onClick;
                panel.Controls.Add(button);
            }
        }

        /// <summary>
        /// The click handler of the buttons: a button named FFFFFFFF opens its tag as a web page
        /// and leaves the popup open; any other button is handed to reply.
        /// </summary>
        public static EventHandler OnClick(Action<Button> reply)
        {
            return delegate (object sender, EventArgs e)
            {
                Button button = (Button)sender;
                if (string.Equals(button.Name, LinkId, StringComparison.OrdinalIgnoreCase))
                {
                    WebHelper.ShowWeb(button.Tag.ToString());
                    return;
                }
                reply(button);
            };
        }

        private static string ButtonTag(string id, string text)
        {
            if (string.Equals(id, LinkId, StringComparison.OrdinalIgnoreCase))
            {
                return text;
            }
            if (string.Equals(id, IsnStore.SupIdExport, StringComparison.OrdinalIgnoreCase))
            {
                return IsnStore.TagExport;
            }
            if (string.Equals(id, IsnStore.SupIdImport, StringComparison.OrdinalIgnoreCase))
            {
                return IsnStore.TagImport;
            }
            return id;
        }
    }
}
