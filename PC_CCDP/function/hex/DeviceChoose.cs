/*
 * Shows a dialog where the user drills down through a tree of device entries, laid out as rows of
 * three link labels, until a leaf entry is picked. The constructor draws the children of the first
 * root item. Clicking a branch redraws the panel with that branch's children and switches the
 * bottom button into "back to root" mode. Clicking a leaf resolves its ECU file, downloading it
 * when online and missing, hides this form and shows DeviceMakesure modally. On confirmation it
 * derives NodeAddress and DeviceBufferSize from the confirmed address and copies the file paths
 * into public properties, which callers read after CloseSure becomes 1. An older XMLNode-based
 * drill-down and a free-positioned label layout follow the same pattern; every generated control
 * draws its tab index from one static counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CCDPRefDll.CCDPFileReader.cfg.staticpage;
using CCDPRefDll.CCDPFileReader.XML;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using Common = CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.Properties;
using PC_CCDP.layer;

namespace PC_CCDP.function.hex
{
    public class DeviceChoose : Form
    {
        /// <summary>
        /// Root items passed to the constructor. Both the constructor and buttonReturn_Click read
        /// element 0, so an empty list throws.
        /// </summary>
        private readonly List<FileItems> _mNodes;
        /// <summary>
        /// X offsets for depth 1, 2 and 3 in CreateLabelNode, indenting each level by 30 pixels.
        /// </summary>
        private const int MFirstNodeX = 35;
        private const int MSecondNodeX = 65;
        private const int MThirdNodeX = 95;
        /// <summary>
        /// At depth 3, leaf links are packed seven to a row, 100 pixels apart.
        /// </summary>
        private const int MMaxItemCount = 7;
        /// <summary>
        /// Row y is _mLineCount * MStepY + MTopOffset, so row 0 sits at y=30 and row 2 at y=90.
        /// </summary>
        private const int MStepY = 30;
        private const int MTopOffset = 30;
        /// <summary>
        /// Static, so the counter is shared by every DeviceChoose instance and keeps rising across
        /// them. Generated names that embed it stay distinct.
        /// </summary>
        private static int _mTabIndex = 100;
        /// <summary>
        /// Current row for the absolute layout in CreateLabelNode. It starts at zero per instance
        /// and only ever increases.
        /// </summary>
        private int _mLineCount;

        public DeviceChoose(List<FileItems> node)
        {
            // Kept so the return button can redraw the top level later.
            _mNodes = node;
            InitializeComponent();
            CreateLabelNode_20180518(node[0]);
            // The button's text doubles as its mode. buttonReturn_Click compares against these
            // texts to choose between going back and closing.
            buttonReturn.Text = YTextMap.Get(YStrings.Hex.TipDevChoose2);
            Text = YTextMap.Get(YStrings.Hex.TipDevChoose3);
        }

        /// <summary>
        /// The Node* properties, DeviceName, BaseDirectory and DeviceBufferSize are set only after
        /// DeviceMakesure is confirmed, together with CloseSure = 1.
        /// </summary>
        public string NodeAddress { get; private set; }
        public string NodeEcuFile { get; private set; }
        public string NodePubFile { get; private set; }
        public string NodePinFile { get; private set; }
        public int CloseSure { get; private set; }
        public string DeviceName { get; private set; }
        public string BaseDirectory { get; private set; }
        public int DeviceBufferSize { get; set; }

        public string FunctionId { get; set; }
        /// <summary>
        /// Set only by the FileItems leaf handler. License and DevFile fall back to the FunctionId
        /// text when their own nodes are absent or empty.
        /// </summary>
        public string License { get; set; }
        public string DevFile { get; set; }
        public string Xml { get; set; }

        /// <summary>
        /// Recursively lays out an XMLNode tree as absolutely positioned controls, where index is
        /// the depth. Depth 0 draws nothing and only descends into non-N children. At depths 1–3, a
        /// non-N child becomes a plain label followed by its subtree, and an N child becomes a link
        /// whose tag is its first child's value. Each control placed takes the next row, except the
        /// depth-3 leaves, which share rows.
        /// </summary>
        protected void CreateLabelNode(XMLNode node, int index)
        {
            if (node == null)
            {
                return;
            }
            if (node.Child.Count > 0)
            {
                // Because isShort is computed as index == 3, every N child reached at depth 3 goes
                // through the packed-row branch.
                bool isShort = index == 3;
                foreach (XMLNode child in node.Child)
                {
                    if (index == 0)
                    {
                        if (!child.N)
                        {
                            CreateLabelNode(child, index + 1);
                        }
                    }
                    else if (index == 1)
                    {
                        if (!child.N)
                        {
                            CreateLabel(child.Value, new Point(MFirstNodeX, _mLineCount++ * MStepY + MTopOffset));
                            CreateLabelNode(child, index + 1);
                        }
                        else
                        {
                            // A leaf's first child carries the comma-separated config string used
                            // as the link tag, so a leaf must have at least one child.
                            CreateLinkLabel(child.Value, child.Child[0].Value, new Point(MFirstNodeX, _mLineCount++ * MStepY + MTopOffset));
                        }
                    }
                    else if (index == 2)
                    {
                        if (!child.N)
                        {
                            CreateLabel(child.Value, new Point(MSecondNodeX, _mLineCount++ * MStepY + MTopOffset));
                            CreateLabelNode(child, index + 1);
                        }
                        else
                        {
                            CreateLinkLabel(child.Value, child.Child[0].Value, new Point(MSecondNodeX, _mLineCount++ * MStepY + MTopOffset));
                        }
                    }
                    else if (index == 3)
                    {
                        if (!child.N)
                        {
                            CreateLabel(child.Value, new Point(MThirdNodeX, _mLineCount++ * MStepY + MTopOffset));
                            CreateLabelNode(child, index + 1);
                        }
                        else if (isShort)
                        {
                            // The position among all siblings, branches included, decides the
                            // column (pos % 7) and when a new row starts.
                            int pos = node.Child.IndexOf(child);
                            // Every seventh leaf after the first starts a new row.
                            // Pre-incrementing moves down before drawing: pos 0–6 use x = 95…695
                            // on one row, pos 7 moves down and goes to x=95, and pos 8 goes to
                            // x=195 on that same row.
                            if (pos % MMaxItemCount == 0 && pos > 0)
                            {
                                CreateLinkLabel(child.Value, child.Child[0].Value,
                                    new Point(MThirdNodeX, ++_mLineCount * MStepY + MTopOffset));
                            }
                            else
                            {
                                CreateLinkLabel(child.Value, child.Child[0].Value,
                                    new Point(MThirdNodeX + pos % MMaxItemCount * 100, _mLineCount * MStepY + MTopOffset));

                            }
                            // After the last sibling, the row counter is advanced so later content
                            // starts below the packed row.
                            if (pos == node.Child.Count - 1)
                            {
                                _mLineCount++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds an auto-sized label directly to the form at an absolute position. Each call
        /// consumes one value of the shared tab-index counter.
        /// </summary>
        protected Label CreateLabel(string text, Point position)
        {
            var label = new Label();
            label.AutoSize = true;
            label.Font = Common.YFont.TextFont14;
            label.Location = position;
            label.Name = "";
            label.Size = new Size(41, 12);
            label.TabIndex = _mTabIndex++;
            label.Text = text;
            Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Like CreateLabel, but clickable. The tag string is what linkLabel_LinkClicked later
        /// splits to find the ECU file.
        /// </summary>
        protected LinkLabel CreateLinkLabel(string text, string tag, Point position)
        {
            var linkLabel = new LinkLabel();
            linkLabel.AutoSize = true;
            linkLabel.Font = Common.YFont.TextFont14;
            linkLabel.Location = position;
            linkLabel.Name = "";
            linkLabel.Tag = tag;
            linkLabel.Size = new Size(MFirstNodeX, 12);
            linkLabel.TabIndex = _mTabIndex++;
            linkLabel.TabStop = true;
            linkLabel.Text = text;
            linkLabel.LinkClicked += linkLabel_LinkClicked;
            Controls.Add(linkLabel);
            return linkLabel;
        }

        /// <summary>
        /// Handler for links built by CreateLinkLabel. The tag is read as a comma list; only field
        /// 1, the ECU file path, is kept, and fields 0 and 2 are read but discarded. The path is
        /// resolved under the application directory and checked before the confirmation dialog is
        /// opened.
        /// </summary>
        void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var bt = (LinkLabel)sender;
            String[] items = bt.Tag.ToString().Split(",".ToCharArray());
            AtItem(items, 0);
            string ecuFile = AtItem(items, 1);
            AtItem(items, 2);

            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ecuFile);
            // Backslashes become forward slashes first, so the folder substitution on the next
            // line matches whichever separator the path used.
            file = file.Replace(@"\", @"/");
            file = file.Replace("DBTable/ATmatch", @"CCDP_Web/zh-cn");

            if (!File.Exists(file))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipDevChoose4) + file, this);
                return;
            }

            // This form is hidden while the modal confirmation dialog is up. It is shown again
            // only if that dialog is not confirmed.
            Visible = false;
            var ds = new DeviceMakesure(ecuFile);
            ds.ShowDialog();
            if (ds.CloseSure == 1)
            {
                // The confirmed address is a dot-separated list of hex fields. Fields 0 and 1 feed
                // the buffer size, and field 3 may receive a voltage flag.
                String[] adds = ds.NodeAddress.Split(".".ToCharArray());

                if (ds.Voltage == DeviceMakesure.Voltage3V3)
                {
                    NodeAddress = ds.NodeAddress;
                }
                else if (ds.Voltage == DeviceMakesure.Voltage5V0)
                {
                    string add = YArray.AtItem(adds, 3);
                    var bAdd = YHex.HexToBytes(add);
                    // For 5 V, the top bit of the first byte of field 3 is set, e.g. 0x12 becomes
                    // 0x92. The address is then rejoined with dots.
                    bAdd[0] = (byte)(bAdd[0] | 0x80);
                    add = YHex.BytesToHex(bAdd);
                    adds[3] = add;
                    NodeAddress = String.Join(".", adds);
                }
                else if (ds.Voltage == DeviceMakesure.Voltage12V0)
                {
                    string add = YArray.AtItem(adds, 3);
                    var bAdd = YHex.HexToBytes(add);
                    // For 12 V, bit 0x40 is set instead, e.g. 0x12 becomes 0x52.
                    bAdd[0] = (byte)(bAdd[0] | 0x40);
                    add = YHex.BytesToHex(bAdd);
                    adds[3] = add;
                    NodeAddress = String.Join(".", adds);
                }

                // Fields 0 and 1 are concatenated as hex before parsing. Only these fields are
                // used, so the voltage flag in field 3 does not change the buffer size.
                var b = YHex.HexToBytes(YArray.AtItem(adds, 0) + YArray.AtItem(adds, 1));
                DeviceBufferSize = YParser.ByteToInt32(b);
                NodeEcuFile = ds.NodeEcuFile;
                NodePubFile = ds.NodePubFile;
                BaseDirectory = ds.BaseDirectory;
                NodePinFile = ds.NodePinFile;
                CloseSure = 1;
                // The selected device's name is the text of the clicked link.
                DeviceName = bt.Text;
                Close();
            }
            else
            {
                Visible = true;
            }
        }

        /// <summary>
        /// 20171130过期该方法
        /// </summary>
        /// <param name="node"></param>
        private void CreateLabelNode_20171130(XMLNode node)
        {
            // Redraws the table view for one XMLNode. The title takes the node's value, and its
            // children are shown three per row.
            if (node == null)
            {
                return;
            }

            labelTitle.Text = node.Value;
            if (node.Child.Count > 0)
            {
                // Removing the old tables makes the new level replace the previous one instead of
                // stacking under it.
                panelContext.Controls.Clear();

                //按3个分组
                var groupNodes = new List<List<XMLNode>>();
                // Take(take).Skip(pos) yields children pos to pos+2. For 7 children the groups are
                // [0–2], [3–5] and [6]; the last group may be shorter.
                int take = 3;
                for (int pos = 0; pos < node.Child.Count; pos += 3)
                {
                    List<XMLNode> tmpNodes =
                        node.Child.Take(take).Skip(pos).ToList();
                    take += 3;
                    groupNodes.Add(tmpNodes);
                }

                //排倒序
                groupNodes.Reverse();

                // Each table docks to the top. Docking is applied from the last-added control
                // first, so after the reversal the first group is added last and ends up at the
                // top.
                foreach (var group in groupNodes)
                {
                    TableLayoutPanel table = CreateTableLayout();
                    CreateTableItem(table, group);
                    panelContext.Controls.Add(table);
                }
            }
        }

        /// <summary>
        /// Builds a one-row, three-column table with near-equal widths. The name suffix is read
        /// before the counter is incremented, so it equals the table's TabIndex.
        /// </summary>
        private TableLayoutPanel CreateTableLayout()
        {
            return new TableLayoutPanel
            {
                ColumnCount = 3,
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Percent, 33F),
                    new ColumnStyle(SizeType.Percent, 33F),
                    new ColumnStyle(SizeType.Percent, 34F)
                },
                Dock = DockStyle.Top,
                Location = new Point(0, 0),
                Margin = new Padding(0),
                Name = "tableLayoutPanel-" + _mTabIndex,
                RowCount = 1,
                RowStyles =
                {
                    new RowStyle(SizeType.Percent, 100F),
                },
                Size = new Size(849, 53),
                TabIndex = _mTabIndex++
            };
        }

        private void CreateTableItem(TableLayoutPanel table, List<XMLNode> nodes)
        {
            if (table == null || nodes == null)
            {
                return;
            }

            // The column is the node's position within its group, which holds at most three items,
            // so columns 0–2 are used.
            foreach (var node in nodes)
            {
                var linkLabel = CreateTableLinkLabelItem(node.Value, node);
                table.Controls.Add(linkLabel, nodes.IndexOf(node), 0);
            }
        }

        // ReSharper disable once UnusedMethodReturnValue.Local
        private LinkLabel CreateTableLinkLabelItem(string itemName, XMLNode node)
        {
            // The link fills its table cell with centred red text. It is returned unattached, and
            // the caller places it into the table.
            var linkLabel = new LinkLabel
            {
                Dock = DockStyle.Fill,
                Font = Common.YFont.TextFont14,
                Location = new Point(3, 0),
                Name = "linkLabel-" + _mTabIndex,
                Size = new Size(274, 53),
                LinkColor = Color.Red
            };
            linkLabel.TabIndex = _mTabIndex++;
            // The tag holds the node itself, so the click handler can tell a leaf from a branch
            // and descend without any lookup.
            linkLabel.Tag = node;
            linkLabel.TabStop = true;
            linkLabel.Text = itemName;
            linkLabel.TextAlign = ContentAlignment.MiddleCenter;
            linkLabel.LinkClicked += LinkLabelClicked;
            return linkLabel;
        }

        private void LinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Switching the button to "back" mode first means any click inside the tree lets the
            // user return to the top level.
            buttonReturn.Text = YTextMap.Get(YStrings.Hex.TipDevChoose1);

            var lb = (LinkLabel)sender;
            var node = (XMLNode)lb.Tag;
            // An N node is a leaf whose first child holds the comma-separated config. Any other
            // node is treated as a branch and drawn one level down.
            if (node.N)
            {
                XMLNode nodeConfigs = node.Child[0];
                if (nodeConfigs == null)
                {
                    return;
                }
                String[] items = nodeConfigs.Value.Split(",".ToCharArray());
                AtItem(items, 0);
                string ecuFile = AtItem(items, 1);
                AtItem(items, 2);

                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ecuFile);
                file = file.Replace(@"\", @"/");
                file = file.Replace("DBTable/ATmatch", @"CCDP_Web/zh-cn");

                if (!File.Exists(file))
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipDevChoose4) + file, this);
                    return;
                }

                Visible = false;

                var ds = new DeviceMakesure(ecuFile);
                ds.ShowDialog();
                if (ds.CloseSure == 1)
                {
                    var adds = ds.NodeAddress.Split(".".ToCharArray());

                    if (ds.Voltage == DeviceMakesure.Voltage3V3)
                    {
                        NodeAddress = ds.NodeAddress;
                    }
                    else if (ds.Voltage == DeviceMakesure.Voltage5V0)
                    {
                        String add = YArray.AtItem(adds, 3);
                        var bAdd = YHex.HexToBytes(add);
                        bAdd[0] = (byte)(bAdd[0] | 0x80);
                        add = YHex.BytesToHex(bAdd);
                        adds[3] = add;
                        NodeAddress = String.Join(".", adds);
                    }
                    else if (ds.Voltage == DeviceMakesure.Voltage12V0)
                    {
                        String add = YArray.AtItem(adds, 3);
                        var bAdd = YHex.HexToBytes(add);
                        bAdd[0] = (byte)(bAdd[0] | 0x40);
                        add = YHex.BytesToHex(bAdd);
                        adds[3] = add;
                        NodeAddress = String.Join(".", adds);
                    }

                    var b = YHex.HexToBytes(YArray.AtItem(adds, 0) + YArray.AtItem(adds, 1));
                    DeviceBufferSize = YParser.ByteToInt32(b);
                    NodeEcuFile = ds.NodeEcuFile;
                    NodePubFile = ds.NodePubFile;
                    BaseDirectory = ds.BaseDirectory;
                    NodePinFile = ds.NodePinFile;
                    CloseSure = 1;
                    DeviceName = lb.Text;
                    Close();
                }
                else
                {
                    Visible = true;
                }
            }
            else
            {
                CreateLabelNode_20171130(node);
            }
        }

        /// <summary>
        /// 20180518器件选择逻辑重写为解析FileItem
        /// </summary>
        /// <param name="node"></param>
        private void CreateLabelNode_20180518(FileItems node)
        {
            // FileItems counterpart of the XMLNode table view, and the layout actually drawn by
            // the constructor and the return button. The title takes the item's name.
            if (node == null)
            {
                return;
            }

            labelTitle.Text = node.Name;
            // An item with no children keeps the title change but leaves the previous tables in
            // place.
            if (node.Children.Count > 0)
            {
                panelContext.Controls.Clear();

                //按3个分组
                var groupNodes = new List<List<FileItems>>();
                int take = 3;
                // Same three-per-row grouping, followed by the same reversal for top docking.
                for (int pos = 0; pos < node.Children.Count; pos += 3)
                {
                    List<FileItems> tmpNodes =
                        node.Children.Take(take).Skip(pos).ToList();
                    take += 3;
                    groupNodes.Add(tmpNodes);
                }

                //排倒序
                groupNodes.Reverse();

                foreach (var group in groupNodes)
                {
                    TableLayoutPanel table = CreateTableLayout();
                    CreateTableItem_20180518(table, group);
                    panelContext.Controls.Add(table);
                }
            }
        }

        /// <summary>
        /// 20180518器件选择逻辑重写为解析按钮名称
        /// </summary>
        /// <param name="table"></param>
        /// <param name="nodes"></param>
        private void CreateTableItem_20180518(TableLayoutPanel table, List<FileItems> nodes)
        {
            // Places up to three item links into columns 0–2 of one table row.
            if (table == null || nodes == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                var linkLabel = CreateTableLinkLabelItem_20180518(node.Name, node);
                table.Controls.Add(linkLabel, nodes.IndexOf(node), 0);
            }
        }

        /// <summary>
        /// 20180518器件选择逻辑重写为解析FileItems
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        // ReSharper disable once UnusedMethodReturnValue.Local
        private LinkLabel CreateTableLinkLabelItem_20180518(string itemName, FileItems node)
        {
            // Same look as the XMLNode links, but clicks are routed to LinkLabelClicked_20180518
            // with the FileItems item as the tag.
            var linkLabel = new LinkLabel
            {
                Dock = DockStyle.Fill,
                Font = Common.YFont.TextFont14,
                Location = new Point(3, 0),
                Name = "linkLabel-" + _mTabIndex,
                Size = new Size(274, 53),
                LinkColor = Color.Red
            };
            linkLabel.TabIndex = _mTabIndex++;
            linkLabel.Tag = node;
            linkLabel.TabStop = true;
            linkLabel.Text = itemName;
            linkLabel.TextAlign = ContentAlignment.MiddleCenter;
            linkLabel.LinkClicked += LinkLabelClicked_20180518;
            return linkLabel;
        }

        private void LinkLabelClicked_20180518(object sender, LinkLabelLinkClickedEventArgs e)
        {
            buttonReturn.Text = YTextMap.Get(YStrings.Hex.TipDevChoose1);

            var lb = (LinkLabel)sender;
            var node = (FileItems)lb.Tag;
            // An item with Nodes is a leaf carrying the device's file references. An item without
            // Nodes is a branch, which is redrawn with its children.
            if (node.Nodes != null)
            {
                // Ecu and FunctionId are read without checks, whereas License and DevFile are
                // optional and checked before use.
                var ecu = node.Nodes.Ecu.Text;

                var functionId = node.Nodes.FunctionId.Text;
                License = functionId;
                if (node.Nodes.License != null && !string.IsNullOrEmpty(node.Nodes.License.Text))
                {
                    License = node.Nodes.License.Text;
                }
                DevFile = functionId;
                if (node.Nodes.DevFile != null && !string.IsNullOrEmpty(node.Nodes.DevFile.Text))
                {
                    DevFile = node.Nodes.DevFile.Text;
                }

                // Leading slashes are stripped so Path.Combine does not treat the value as rooted
                // and drop the base folder. The prefix is then removed so the path is relative to
                // the web IC folder, e.g. "/ATmatch/ICProg/a/b.xml" becomes "a/b.xml".
                ecu = ecu.TrimStart(@"/\".ToCharArray());
                ecu = ecu.Replace("ATmatch/ICProg/", "");
                var file = Path.Combine(Resource.GetWebIcProg(), ecu);

                // A missing file is downloaded when the cache reports online. A failed download or
                // offline mode shows a warning and keeps the dialog on the current level.
                if (!File.Exists(file))
                {
                    if (YCache.Cache.Online)
                    {
                        if (!ResourceDownloader.DownloadResource(file))
                        {
                            YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipErrorMenuFile), this);
                            return;
                        }
                    }
                    else
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Hex.TipDevChoose4) + file, this);
                        return;
                    }
                }

                Visible = false;

                // The confirmation dialog receives the relative path, not the combined full path
                // checked above.
                var ds = new DeviceMakesure(ecu);
                ds.ShowDialog();
                if (ds.CloseSure == 1)
                {
                    var adds = ds.NodeAddress.Split(".".ToCharArray());

                    if (ds.Voltage == DeviceMakesure.Voltage3V3)
                    {
                        NodeAddress = ds.NodeAddress;
                    }
                    else if (ds.Voltage == DeviceMakesure.Voltage5V0)
                    {
                        String add = YArray.AtItem(adds, 3);
                        var bAdd = YHex.HexToBytes(add);
                        bAdd[0] = (byte)(bAdd[0] | 0x80);
                        add = YHex.BytesToHex(bAdd);
                        adds[3] = add;
                        NodeAddress = String.Join(".", adds);
                    }
                    else if (ds.Voltage == DeviceMakesure.Voltage12V0)
                    {
                        String add = YArray.AtItem(adds, 3);
                        var bAdd = YHex.HexToBytes(add);
                        bAdd[0] = (byte)(bAdd[0] | 0x40);
                        add = YHex.BytesToHex(bAdd);
                        adds[3] = add;
                        NodeAddress = String.Join(".", adds);
                    }

                    var b = YHex.HexToBytes(YArray.AtItem(adds, 0) + YArray.AtItem(adds, 1));
                    DeviceBufferSize = YParser.ByteToInt32(b);
                    NodeEcuFile = ds.NodeEcuFile;
                    NodePubFile = ds.NodePubFile;
                    BaseDirectory = ds.BaseDirectory;
                    NodePinFile = ds.NodePinFile;
                    CloseSure = 1;
                    DeviceName = lb.Text;
                    Close();
                }
                else
                {
                    Visible = true;
                }
            }
            else
            {
                CreateLabelNode_20180518(node);
            }
        }

        /// <summary>
        /// Safe index into a split array. It returns an empty string for a null array or an
        /// out-of-range position; otherwise it returns the item trimmed of spaces, tabs, CR and LF,
        /// e.g. " a.xml " gives "a.xml".
        /// </summary>
        private string AtItem(string[] items, int pos)
        {
            if (items == null)
            {
                return string.Empty;
            }
            if (pos < 0)
            {
                return string.Empty;
            }
            if (pos >= items.Length)
            {
                return string.Empty;
            }
            return items[pos].Trim(" \t\n\r".ToCharArray());
        }

        /// <summary>
        /// In "back" mode the button redraws the first root item and switches to "close" mode. In
        /// "close" mode it reports no selection with CloseSure = 0 and closes the form. Any other
        /// text does nothing.
        /// </summary>
        private void buttonReturn_Click(object sender, EventArgs e)
        {
            if (buttonReturn.Text == YTextMap.Get(YStrings.Hex.TipDevChoose1))
            {
                CreateLabelNode_20180518(_mNodes[0]);
                buttonReturn.Text = YTextMap.Get(YStrings.Hex.TipDevChoose2);
            }
            else if (buttonReturn.Text == YTextMap.Get(YStrings.Hex.TipDevChoose2))
            {
                CloseSure = 0;
                Close();
                Dispose(true);
            }
        }

        /// <summary>
        /// Releases designer components and then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a top title bar, a bottom bar holding the single button, and a
        /// scrolling content panel in between. The fill panel is added first, so the top and bottom
        /// bars are docked before it and it takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceChoose));
            panelTitle = new Panel();
            labelLine1 = new Label();
            labelTitle = new Label();
            panelBottom = new Panel();
            label2 = new Label();
            buttonReturn = new Button();
            panelContext = new Panel();
            panelTitle.SuspendLayout();
            panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // panelTitle
            // 
            panelTitle.Controls.Add(labelLine1);
            panelTitle.Controls.Add(labelTitle);
            panelTitle.Dock = DockStyle.Top;
            panelTitle.Location = new Point(0, 0);
            panelTitle.Name = "panelTitle";
            panelTitle.Size = new Size(973, 56);
            panelTitle.TabIndex = 0;
            // 
            // labelLine1
            // 
            labelLine1.BackColor = Color.Gray;
            labelLine1.Dock = DockStyle.Bottom;
            labelLine1.Location = new Point(0, 55);
            labelLine1.Name = "labelLine1";
            labelLine1.Size = new Size(973, 1);
            labelLine1.TabIndex = 1;
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = true;
            labelTitle.Font = new Font("Consolas", 14F);
            labelTitle.ForeColor = Color.RoyalBlue;
            labelTitle.Location = new Point(59, 17);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(70, 22);
            labelTitle.TabIndex = 0;
            labelTitle.Text = "label1";
            // 
            // panelBottom
            // 
            panelBottom.Controls.Add(label2);
            panelBottom.Controls.Add(buttonReturn);
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Location = new Point(0, 461);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(973, 78);
            panelBottom.TabIndex = 1;
            // 
            // label2
            // 
            label2.BackColor = Color.Gray;
            label2.Dock = DockStyle.Top;
            label2.Location = new Point(0, 0);
            label2.Name = "label2";
            label2.Size = new Size(973, 1);
            label2.TabIndex = 1;
            // 
            // buttonReturn
            // 
            buttonReturn.Font = new Font("Consolas", 12F);
            buttonReturn.Location = new Point(63, 19);
            buttonReturn.Name = "buttonReturn";
            buttonReturn.Size = new Size(848, 41);
            buttonReturn.TabIndex = 0;
            buttonReturn.Text = "上一级";
            buttonReturn.UseVisualStyleBackColor = true;
            buttonReturn.Click += buttonReturn_Click;
            // 
            // panelContext
            // 
            panelContext.AutoScroll = true;
            panelContext.AutoScrollMinSize = new Size(0, 400);
            panelContext.Dock = DockStyle.Fill;
            panelContext.Location = new Point(0, 56);
            panelContext.Name = "panelContext";
            panelContext.Size = new Size(973, 405);
            panelContext.TabIndex = 4;
            // 
            // DeviceChoose
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(973, 539);
            Controls.Add(panelContext);
            Controls.Add(panelBottom);
            Controls.Add(panelTitle);
            Font = new Font("Consolas", 9F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DeviceChoose";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "器件选择";
            panelTitle.ResumeLayout(false);
            panelTitle.PerformLayout();
            panelBottom.ResumeLayout(false);
            ResumeLayout(false);

        }

        private IContainer components;
        private Panel panelTitle;
        private Panel panelBottom;
        private Panel panelContext;
        private Label labelTitle;
        private Button buttonReturn;
        private Label labelLine1;
        private Label label2;
    }
}
