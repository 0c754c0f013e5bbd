using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.MyControl;
using SyleNo.MyControl.Common.Helper;
using SyleNo.MyControl.Common.Models;
using SyleNo.MyControl.Controls;
using SyleNo.MyControl.MyControl;
using SyleNo.MyControl.MyControl.LayoutPanel;
using SyleNo.MyControl.MyControl.ListEx;
using SyleNo.MyControl.MyControl.Map;
using SyleNo.MyControl.MyControl.MyGridView;
using SyleNo.MyControl.MyControl.PanelEx;
using SyleNo.MyControl.MyControl.Split;
using SyleNo.MyControl.MyControl.UControl;

namespace ControlsExample
{
    /// <summary>
    /// 控件示例窗口：每组控件一页，只喂入少量示例数据
    /// </summary>
    public class MainForm : Form
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public MainForm()
        {
            Text = "SyleNo.MyControl 示例";
            ClientSize = new Size(760, 480);
            Controls.Add(_tabs);
            AddButtonsPage();
            AddListsPage();
            AddPanelsPage();
            AddMapPage();
        }

        /// <summary>
        /// 示例数据：机位
        /// </summary>
        private static List<IBaseDal> Stands()
        {
            return new[] { "101", "102", "103", "201" }.Select((s, i) => (IBaseDal)new TopUserInfoType { MainKey = (i + 1).ToString(), Text = s + "机位" }).ToList();
        }

        private FlowLayoutPanel AddPage(string title)
        {
            var page = new TabPage(title);
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8), AutoScroll = true };
            flow.BackColor = ExportsTheme.CurrentTheme.BaseColor;
            flow.ForeColor = ExportsTheme.CurrentTheme.FontColor;
            page.Controls.Add(flow);
            _tabs.TabPages.Add(page);
            return flow;
        }

        /// <summary>
        /// 按钮、单选、下拉与输入框
        /// </summary>
        private void AddButtonsPage()
        {
            FlowLayoutPanel flow = AddPage("按钮与输入");
            flow.Controls.Add(new VpButton { Text = "可选按钮", CanChoose = true, Size = new Size(100, 32) });
            flow.Controls.Add(new VpRadioButtonStyle { Text = "进港", Checked = true, CornerRadius = 4, Size = new Size(90, 32) });
            flow.Controls.Add(new VpRadioButtonStyle { Text = "离港", CornerRadius = 4, Size = new Size(90, 32) });
            flow.Controls.Add(new VpMyRadioButton { FirstText = "跑道", NextText = "滑行道", FirstChecked = true });

            var combo = new VpComboBox { Width = 150 };
            VpComboBoxHelper.BindingComboBox(combo, Stands().Cast<TopUserInfoType>());
            flow.Controls.Add(combo);
            var tree = new StandComboTree { Width = 150 };
            flow.SetFlowBreak(tree, true);
            flow.Controls.Add(tree);

            flow.Controls.Add(new VpTextBox { Text = "VpTextBox", Width = 150 });
            flow.Controls.Add(new UCTextBox { PromptText = "正整数", InputType = TextInputType.UnsignedInt, Width = 150 });
            flow.Controls.Add(new UCTextBox { PromptText = "两位小数", InputType = TextInputType.Floating, DecLength = 2, Width = 150 });

            var edit = new VpButton { Text = "数据录入…", Size = new Size(100, 32) };
            edit.Click += (s, e) => new StandForm().ShowDialog(this);
            flow.Controls.Add(edit);
        }

        /// <summary>
        /// 勾选列表、勾选树、横向列表项与表格行
        /// </summary>
        private void AddListsPage()
        {
            FlowLayoutPanel flow = AddPage("列表");
            var checkList = new MyCheckBoxList("机位") { Size = new Size(220, 200), Keys = new List<int?> { 2 } };
            checkList.DataSource = Stands();
            flow.Controls.Add(checkList);

            var checkTree = new MyCheckTreeViewList("机位") { Size = new Size(220, 200) };
            checkTree.CreateTreeNodesEvent += tv =>
            {
                TreeNode area = tv.Nodes.Add("A", "A区");
                foreach (IBaseDal stand in Stands())
                {
                    area.Nodes.Add(stand.Key, stand.Value).Tag = stand;
                }
                checkTree.TreeNodeCount = area.Nodes.Count;
            };
            checkTree.Load += (s, e) => checkTree.BeginInvoke(new Action(() => checkTree.ExpandTreeNode(checkTree.FindNode("1"))));
            flow.Controls.Add(checkTree);

            var rows = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, Size = new Size(260, 200) };
            var items = new FlowLayoutPanel { Size = new Size(250, 40) };
            foreach (IBaseDal stand in Stands().Take(2))
            {
                var item = new MyHorizontalListItem();
                item.InitData(stand);
                item.SetSelect(stand.Key == "1");
                items.Controls.Add(item);
            }
            rows.Controls.Add(items);
            foreach (IBaseDal stand in Stands())
            {
                var row = new MyGridViewRow { Columns = 2, HasCheckBox = true, Size = new Size(250, 30) };
                row.AddDataRow += (tlp, data) =>
                {
                    tlp.Controls.Add(new Label { Text = stand.Key, AutoSize = true }, 0, 0);
                    tlp.Controls.Add(new Label { Text = stand.Value, AutoSize = true }, 1, 0);
                };
                rows.Controls.Add(row);
            }
            flow.Controls.Add(rows);

            var shuttle = new UCShuttleControl { Size = new Size(520, 260) };
            List<IBaseDal> stands = Stands();
            shuttle.InitData(stands.Take(1).ToList(), stands);
            flow.Controls.Add(shuttle);
        }

        /// <summary>
        /// 仪表、透明面板、加载遮罩、按比例布局与分隔线
        /// </summary>
        private void AddPanelsPage()
        {
            FlowLayoutPanel flow = AddPage("仪表与面板");
            flow.Controls.Add(new MyAnalogMeter { Size = new Size(160, 160), StartAngle = 180, EndAngle = 0, Value = 65, IsShowSaleText = true });

            var back = new Panel { Size = new Size(160, 160), BackColor = Color.SteelBlue };
            back.Controls.Add(new PanelTransparency { BackColor = Color.White, Opacity = 40, Bounds = new Rectangle(20, 20, 120, 60) });
            flow.Controls.Add(back);

            var busy = new Panel { Size = new Size(160, 160), BackColor = Color.White };
            busy.Controls.Add(new Label { Text = "加载中的面板", AutoSize = true });
            flow.Controls.Add(busy);
            new VpLoading(125, true) { ByControl = busy }.ShowLoading();

            var layout = new UCLayoutPanel { Size = new Size(300, 120), BorderStyle = BorderStyle.FixedSingle };
            layout.AddControl(new Button { Text = "一行甲", Size = new Size(200, 40) }, 0);
            layout.AddControl(new Button { Text = "一行乙", Size = new Size(100, 40) }, 0);
            layout.AddControl(new Button { Text = "二行", Size = new Size(100, 40) }, 1);
            flow.Controls.Add(layout);
            flow.Controls.Add(new MySplitLine_H { Width = 300 });
        }

        /// <summary>
        /// 地图：右键打开工具菜单（背景颜色、地图旋转、清除选中）
        /// </summary>
        private void AddMapPage()
        {
            var page = new TabPage("地图");
            page.Controls.Add(new UCMap { Dock = DockStyle.Fill, BackColor = Color.FromArgb(16, 32, 48) });
            page.Controls.Add(new Label { Dock = DockStyle.Top, Text = "右键单击地图打开工具菜单" });
            _tabs.TabPages.Add(page);
        }

        /// <summary>
        /// 下拉树：节点数据为节点名
        /// </summary>
        private class StandComboTree : VpComboTreeView<string>
        {
            public StandComboTree() : base(new TreeView())
            {
                TreeNode area = Nodes.Add("A", "A区");
                foreach (IBaseDal stand in Stands())
                {
                    area.Nodes.Add(stand.Key, stand.Value);
                }
            }

            protected override bool Identical(string x, string y)
            {
                return x == y;
            }

            public override void HideCheckBox(TreeNode node)
            {
            }

            public override string GetTreeNodeData(TreeNode node)
            {
                return node?.Name;
            }

            public override List<string> GetTreeNodeDatas(List<TreeNode> nodes)
            {
                return nodes?.Select(s => s.Name).ToList();
            }
        }
    }
}
