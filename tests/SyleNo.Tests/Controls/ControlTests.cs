/*
 * Drives a set of the library's WinForms controls as a user would and checks what they show and
 * report. Most tests host the control on a shown form through Ui.Host. They then click private
 * children found by name with Ui.Child, or raise protected handlers through Ui.Call, and read
 * results from properties, events, child label text or pixels. Screen checks use Ui.ShowsOnScreen
 * for blended colours and Ui.Until to pump messages until painting catches up. User builds the
 * keyed records that several list controls take.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.InterfaceDal;
using SyleNo.MyControl.Common.Models;
using SyleNo.MyControl.Controls;
using SyleNo.MyControl.MyControl;
using SyleNo.MyControl.MyControl.LayoutPanel;
using SyleNo.MyControl.MyControl.ListEx;
using SyleNo.MyControl.MyControl.MyGridView;
using SyleNo.MyControl.MyControl.PanelEx;
using Xunit;

namespace SyleNo.Tests.Controls
{
    [Collection("WinForms")]
    public class ControlTests
    {
        private static TopUserInfoType User(string key, string text)
        {
            return new TopUserInfoType { MainKey = key, Text = text };
        }

        [Fact]
        public void Loading_CoversTheBoundControlAndHides()
        {
            var panel = new Panel { Size = new Size(200, 100), BackColor = Color.SteelBlue };
            var loading = new VpLoading { BackColor = Color.Navy, ByControl = panel };
            using (Form form = Ui.Host(panel))
            {
                // ShowLoading is expected to parent the overlay to ByControl, show it and give it
                // the same size.
                loading.ShowLoading();
                Assert.Same(panel, loading.Parent);
                Assert.True(loading.Visible);
                Assert.Equal(panel.Size, loading.Size);
                // Until waits for the blend to reach the screen: Navy at alpha 125 over SteelBlue
                // is about RGB (35,66,154). Red is 70*130/255 = 35, green is 130*130/255 = 66, and
                // blue is (128*125+180*130)/255 = 154.
                Assert.True(Ui.Until(() => Ui.ShowsOnScreen(panel, new Point(5, 5), Color.Navy, 125, Color.SteelBlue)));
                // After a forced repaint the same blend must still be on screen, and the overlay's
                // single PictureBox must hold an image.
                loading.Refresh();
                Assert.True(Ui.ShowsOnScreen(panel, new Point(5, 5), Color.Navy, 125, Color.SteelBlue));
                Assert.NotNull(loading.Controls.OfType<PictureBox>().Single().Image);
                loading.HideLoading();
                Assert.False(loading.Visible);
            }
        }

        [Fact]
        public void PictureRadio_KeepsOneOptionAndReportsTheClick()
        {
            using (var radio = new VpMyRadioButton { FirstText = "进港", NextText = "离港" })
            {
                Assert.True(radio.FirstChecked);
                Assert.False(radio.NextChecked);
                var clicks = new List<VpMyRadioButton>();
                radio.ClickItem += (s, e, r) => clicks.Add(r);
                // Clicking the second option's picture box moves the tick over and raises
                // ClickItem once, passing the radio itself.
                Ui.Click(Ui.Child<PictureBox>(radio, "pbNext"));
                Assert.True(radio.NextChecked);
                Assert.False(radio.FirstChecked);
                Assert.Equal(new[] { radio }, clicks);
            }
        }

        [Fact]
        public void SkinnedRadio_KeepsLeftAlignment()
        {
            using (var radio = new VpRadioButtonStyle { Text = "跑道", CornerRadius = 4, TextAlign = ContentAlignment.MiddleCenter })
            {
                // TextAlign was set to MiddleCenter above, yet the control is expected to report
                // MiddleLeft and no right-to-left layout.
                Assert.Equal(ContentAlignment.MiddleLeft, radio.TextAlign);
                Assert.Equal(RightToLeft.No, radio.RightToLeft);
            }
        }

        [Fact]
        public void LayoutPanel_RowsShareTheWidthByOriginalArea()
        {
            // This first panel is built from a ChildControl list holding this form; it is only
            // checked for leaving the form visible.
            var listed = new Form();
            using (new UCLayoutPanel(new List<ChildControl> { new ChildControl { OriginSize = new Size(100, 100), CtEntity = listed } }))
            using (var panel = new UCLayoutPanel { Size = new Size(600, 400), Row = 3 })
            {
                var a = new Panel { Size = new Size(300, 100) };
                var b = new Panel { Size = new Size(100, 200) };
                var c = new Panel { Size = new Size(50, 50) };
                var d = new Form { FormBorderStyle = FormBorderStyle.None, Size = new Size(100, 100) };
                // With Row = 3 each row is 400/3 = 133 high, and row 0 splits its 600 width by
                // original area. A is 300*100 = 30000 and b is 100*200 = 20000, so a gets
                // 600*30000/50000 = 360 and b the remaining 240, placed left to right.
                panel.AddControl(a, 0);
                panel.AddControl(b, 0);
                Assert.Equal(new Rectangle(0, 0, 360, 133), a.Bounds);
                Assert.Equal(new Rectangle(360, 0, 240, 133), b.Bounds);
                panel.AddControl(c, 1);
                // In row 1, d (100*100 = 10000) must land at x = 0 ahead of c and come out wider
                // than c (50*50 = 2500). Although d is a borderless Form, it must be visible after
                // insertion.
                panel.InsertControl(d, 1, 1);

                Assert.Equal(new Point(0, 133), d.Location);
                Assert.Equal(new Point(d.Width, 133), c.Location);
                Assert.True(d.Width > c.Width);
                Assert.True(d.Visible);
                Assert.True(listed.Visible);

                // Once the handle exists, shrinking to height 1 and growing back to 400 must give
                // a its 360x133 bounds again.
                panel.CreateControl();
                panel.Height = 1;
                panel.Height = 400;
                Assert.Equal(new Rectangle(0, 0, 360, 133), a.Bounds);
            }
        }

        [Fact]
        public void HorizontalListItem_SizesToTitleAndLetsTheHostVetoDelete()
        {
            using (var item = new MyHorizontalListItem())
            {
                // InitData puts the record's Text in the title label; a width of 110 and an
                // unselected state are expected for this title.
                item.InitData(User("1", "跑道"));
                Assert.Equal("跑道", Ui.Child<Label>(item, "lblTitle").Text);
                Assert.Equal(110, item.Width);
                Assert.False(item.IsSelect);

                // The value BeforeDeleteEvent returns gates the delete. The first click, with
                // false, raises no DeleteItemEvent; the second, with true, raises one.
                bool allow = false;
                int deleted = 0;
                item.BeforeDeleteEvent += (s, e) => allow;
                item.DeleteItemEvent += (s, e) => deleted++;
                PictureBox del = Ui.Child<PictureBox>(item, "btnDel");
                Ui.Click(del);
                Assert.Equal(0, deleted);
                allow = true;
                Ui.Click(del);
                Assert.Equal(1, deleted);

                // ModifyTitle returns true when the title changes and false when it is given the
                // same title again.
                Assert.True(item.ModifyTitle("一条很长很长很长很长的跑道名称"));
                Assert.False(item.ModifyTitle("一条很长很长很长很长的跑道名称"));
            }
        }

        [Fact]
        public void HorizontalListItem_SelectedTitleIsFullColourAndUnselectedFaded()
        {
            using (var item = new MyHorizontalListItem { Height = 30 })
            {
                Label title = Ui.Child<Label>(item, "lblTitle");
                // When selected, the title uses FontColor unchanged and yellow pixels must appear.
                // When unselected, its alpha drops to 100 with the same RGB.
                item.FontColor = Color.Yellow;
                item.SetSelect(true);
                Assert.Equal(Color.Yellow.ToArgb(), title.ForeColor.ToArgb());
                Assert.NotEqual(0, Ui.Pixels(title, title.ClientRectangle, p => p.R > 200 && p.G > 200 && p.B < 60));
                item.SetSelect(false);
                Assert.Equal(Color.FromArgb(100, Color.Yellow).ToArgb(), title.ForeColor.ToArgb());
            }
        }

        [Fact]
        public void AnalogMeter_ClampsTheValueAndDrawsItsDial()
        {
            using (var meter = new MyAnalogMeter { ScaleSubDivisions = 4, IsShowSaleText = true })
            using (var bmp = new Bitmap(100, 100))
            {
                // Values are expected to clamp to 0..100 by default, so 150 becomes 100 and -5
                // becomes 0. After lowering MinValue to -50, 25 stays 25, and the dial drawn into
                // the bitmap must be opaque at (50,20).
                meter.Value = 150;
                Assert.Equal(100, meter.Value);
                meter.Value = -5;
                Assert.Equal(0, meter.Value);
                meter.MinValue = -50;
                meter.Value = 25;
                Assert.Equal(25, meter.Value);
                meter.DrawToBitmap(bmp, meter.ClientRectangle);
                Assert.Equal(255, bmp.GetPixel(50, 20).A);
            }
        }

        [Fact]
        public void CheckBoxList_PreTicksKeysSelectsAllAndCounts()
        {
            using (var list = new MyCheckBoxList("机位"))
            {
                var users = new List<IBaseDal> { User("1", "A1"), User("2", "A2"), User("3", "A3") };
                // Keys is set before DataSource, and the record whose key is 2 comes up ticked.
                // The message label counts all items and the ticked ones.
                list.Keys = new List<int?> { 2 };
                list.DataSource = users;
                Label msg = Ui.Child<Label>(list, "lbMsg");
                Assert.Equal(new[] { users[1] }, list.SelectedList);
                Assert.Equal("共有机位: 3 项,已选机位: 1 项", msg.Text);

                CheckBox all = Ui.Child<CheckBox>(list, "cbAll");
                // The select-all box ticks every record and a second click clears them all; an
                // empty source then resets both counts to 0.
                Ui.Click(all);
                Assert.Equal(users, list.SelectedList);
                Assert.Equal("共有机位: 3 项,已选机位: 3 项", msg.Text);
                Ui.Click(all);
                Assert.Empty(list.SelectedList);
                list.DataSource = new List<IBaseDal>();
                Assert.Equal("共有机位: 0 项,已选机位: 0 项", msg.Text);
            }
        }

        [Fact]
        public void CheckTreeList_TicksFollowTheBoxesSkipDisabledNodesAndCount()
        {
            var tree = new MyCheckTreeViewList("机位");
            var a = User("A", "A区");
            var a1 = User("A1", "A1");
            var a2 = User("A2", "A2");
            var a3 = User("A3", "A3");
            TreeNode parent = null, n1 = null, n3 = null;
            // The tree is filled through CreateTreeNodesEvent, and the nodes exist once Ui.Host
            // returns. TreeNodeCount supplies the total shown in the message.
            tree.CreateTreeNodesEvent += tv =>
            {
                parent = tv.Nodes.Add("A", "A区");
                parent.Tag = a;
                n1 = parent.Nodes.Add("A1", "A1");
                n1.Tag = a1;
                parent.Nodes.Add("A2", "A2").Tag = a2;
                n3 = parent.Nodes.Add("A3", "A3");
                n3.Tag = a3;
                tree.TreeNodeCount = 3;
            };
            using (Form form = Ui.Host(tree))
            {
                // A3 is disabled before anything is ticked. The user then ticks A1 and after that
                // the parent; the parent's tick reaches A2 but not the disabled A3.
                tree.SetNodeEnabled(false, n3);
                tree.ExpandTreeNode(n1);
                Application.DoEvents();
                UserTick(tree, n1);
                UserTick(tree, parent);
                Application.DoEvents();

                Assert.Same(parent, tree.FindNode("A"));
                Assert.False(n3.Checked);
                // SelectedList keeps tick order: A1 first, then the parent, then A2 reached
                // through it. ResultSelectedNodes holds only the ticked leaves, so the message
                // counts 2 of 3.
                Assert.Equal(new IBaseDal[] { a1, a, a2 }, tree.SelectedList);
                Assert.Equal(new[] { "A1", "A2" }, tree.ResultSelectedNodes.Select(n => n.Name));
                Assert.Equal("共有机位: 3 项,已选机位:2 项", Ui.Child<Label>(tree, "lbMsg").Text);
            }
        }

        [Fact]
        public void CheckTreeList_ParentFollowsEveryLeafBelowIt()
        {
            // Root, middle node and two leaves, with L1 disabled. Ticking the root must still tick
            // L2 two levels below.
            var tree = new MyCheckTreeViewList();
            TreeNode root = null, leaf = null;
            tree.CreateTreeNodesEvent += tv =>
            {
                root = tv.Nodes.Add("R", "R");
                TreeNode mid = root.Nodes.Add("M", "M");
                tree.SetNodeEnabled(false, mid.Nodes.Add("L1", "L1"));
                leaf = mid.Nodes.Add("L2", "L2");
            };
            using (Form form = Ui.Host(tree))
            {
                Application.DoEvents();
                UserTick(tree, root);
                Assert.True(leaf.Checked);
            }
        }

        /// <summary>Ticks a node as a mouse click does: the box changes, then AfterCheck comes ByMouse.</summary>
        private static void UserTick(MyCheckTreeViewList tree, TreeNode node)
        {
            // Setting Checked from code raises AfterCheck with action Unknown, so the ByMouse call
            // is made afterwards by reflection.
            node.Checked = !node.Checked;
            Ui.Call(tree.TreeViewMain, "OnAfterCheck", new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }

        [Fact]
        public void GridViewRow_FillsCellsOnLoadAndTicksItsBox()
        {
            // Two data columns plus a box: the handler fills columns 0 and 1, and the check box is
            // expected in column 2. Row.Checked and the box then follow each other in both
            // directions.
            var row = new MyGridViewRow { Columns = 2, HasCheckBox = true };
            TableLayoutPanel clicked = null;
            row.AddDataRow += (tlp, data) =>
            {
                tlp.Controls.Add(new Label { Text = "A1" }, 0, 0);
                tlp.Controls.Add(new Label { Text = "登机口" }, 1, 0);
            };
            row.ClickItem += (s, e, tlp) => clicked = tlp;
            using (Form form = Ui.Host(row))
            {
                TableLayoutPanel table = row.Controls.OfType<TableLayoutPanel>().Single();
                Assert.Equal(new[] { "A1", "登机口" }, table.Controls.OfType<Label>().Select(l => l.Text));
                CheckBox box = table.Controls.OfType<CheckBox>().Single();
                Assert.Equal(2, table.GetColumn(box));
                row.Checked = true;
                Assert.True(box.Checked);
                box.Checked = false;
                Assert.False(row.Checked);
                // TlpMain_Click is called directly with the table, which ClickItem must pass back
                // as its last argument.
                row.TlpMain_Click(table, EventArgs.Empty);
                Assert.Same(table, clicked);
            }
        }

        [Fact]
        public void TransparentPanel_TakesOpacityWithinRangeOnly()
        {
            // Opacity 50 must show as black at alpha 127 of 255 over the SteelBlue panel beneath.
            // Setting 101 throws ArgumentException and leaves 50 in place.
            var panel = new PanelTransparency { BackColor = Color.Black, Size = new Size(50, 50) };
            var under = new Panel { BackColor = Color.SteelBlue, Size = new Size(100, 100) };
            under.Controls.Add(panel);
            using (Form form = Ui.Host(under))
            {
                panel.Opacity = 50;
                Assert.Equal(50, panel.Opacity);
                Assert.Throws<ArgumentException>(() => panel.Opacity = 101);
                Assert.Equal(50, panel.Opacity);
                Assert.True(Ui.Until(() => Ui.ShowsOnScreen(panel, new Point(5, 5), Color.Black, 127, Color.SteelBlue)));
            }
        }
    }
}
