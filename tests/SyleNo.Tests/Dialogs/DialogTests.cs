/*
 * Covers the edit form base class, the searchable grid cell, and the map's context menu with its
 * colour and rotation forms. Rec is a minimal keyed record whose data lookup echoes the node key.
 * EditForm wires one text box into the base class's change tracking and counts save clicks. Modal
 * prompts are answered by AnswerNextDialog, which must be started before the click that opens the
 * dialog, because that click does not return until the dialog closes. Map tests show a UCMap on a
 * host form and reach its tools through the Tools menu entry.
 */
extern alias SyleNoLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.MyControl.Controls;
using SyleNo.MyControl.Forms;
using SyleNo.MyControl.MyControl.GridViewEx.Custom;
using SyleNo.MyControl.MyControl.Map;
using SyleNo.Tests.Controls;
using Xunit;

namespace SyleNo.Tests.Dialogs
{
    [Collection("WinForms")]
    public class DialogTests
    {
        /// <summary>
        /// Key and Value map to Id and Name. GetDataList answers with one record whose Id is the
        /// queried node's Key and whose name is fixed.
        /// </summary>
        public class Rec : BaseDal
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public override string Key { get { return Id; } }
            public override string Value { get { return Name; } }
            public override BaseResultEnt GetDataList<T>(IBaseDal node)
            {
                return new BaseResultEnt { ResultFlg = true, ResultList = new List<IBaseDal> { new Rec { Id = node.Key, Name = "首都机场" } } };
            }
        }

        private class EditForm : ShowForm
        {
            public int Saves;
            public VpTextBox TxtName = new VpTextBox { Name = "Name" };

            /// <summary>
            /// TextChanged is wired to the base class's ct_ValueChanged so edits mark the form
            /// changed. The node key 7 and an empty Rec give the base class something to load for.
            /// </summary>
            public EditForm()
            {
                Controls.Add(TxtName);
                TxtName.TextChanged += ct_ValueChanged;
                _node = new VpTreeNode { Text = "机场", Name = "7" };
                _OriginData = new Rec();
            }

            /// <summary>
            /// Afterwards the text box must hold the name that GetDataList returns, which InitValue
            /// places into the control named Name.
            /// </summary>
            public void LoadRecord()
            {
                OnDelayed<Rec>();
                InitValue("Name", ((Rec)_OriginData).Name);
            }

            public bool Changed { get { return ControlDataState.VpState; } }

            /// <summary>
            /// Overridden so that a save only counts.
            /// </summary>
            protected override void btnSave_Click(object sender, EventArgs e)
            {
                Saves++;
            }
        }

        /// <summary>
        /// Answers the next modal dialog (message box or colour dialog) once it is open, and again
        /// on each tick until it has closed.
        /// </summary>
        private static void AnswerNextDialog(Form except, DialogResult answer)
        {
            // The timer runs on the UI thread, so its ticks still fire inside the modal dialog's
            // own message loop. The first modal form other than except is latched, its
            // DialogResult is set on every tick while it is visible, and the timer stops once it
            // has closed.
            var timer = new Timer { Interval = 100 };
            Form dialog = null;
            timer.Tick += (s, e) =>
            {
                dialog = dialog ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != except && f.Modal);
                if (dialog != null && dialog.Visible)
                {
                    dialog.DialogResult = answer;
                }
                else if (dialog != null)
                {
                    timer.Stop();
                }
            };
            timer.Start();
        }

        [Fact]
        public void ShowForm_LoadsTracksChangesAndAsksToSaveOnExit()
        {
            using (var form = new EditForm())
            {
                form.Show();
                form.LoadRecord();
                Assert.Equal("首都机场", form.TxtName.Text);
                Assert.False(form.Changed);

                // An edit marks the form changed. Exit then prompts, and answering OK saves once
                // while the form stays open.
                form.TxtName.Text = "大兴机场";
                Assert.True(form.Changed);
                var exit = (Button)form.Controls.Find("btnExit", true)[0];
                AnswerNextDialog(form, DialogResult.OK);
                exit.PerformClick();
                Assert.Equal(1, form.Saves);
                Assert.True(form.Visible);

                // On the second Exit, Cancel skips the save and closes the form with DialogResult
                // Cancel.
                AnswerNextDialog(form, DialogResult.Cancel);
                exit.PerformClick();
                Assert.Equal(1, form.Saves);
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void SearchListCell_EditsKeyThroughFilteredList()
        {
            var items = new List<Rec> { new Rec { Id = "1", Name = "北京首都" }, new Rec { Id = "2", Name = "上海浦东" }, new Rec { Id = "3", Name = "广州白云" }, new Rec { Id = "4", Name = "上海虹桥" } };
            using (var form = new Form())
            {
                var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
                // The cell shows each key as the Name of the Rec with that Id, so key 2 reads as
                // that record's name.
                grid.Columns.Add(new DataGridViewColumn(new DataGridViewSearchListCell { DataSource = items }) { Name = "City" });
                form.Controls.Add(grid);
                form.Show();
                grid.Rows.Add("2");
                Assert.Equal("上海浦东", grid.Rows[0].Cells[0].FormattedValue);
                // Dark pixels (R+G+B under 300) in the cell, leaving out its rightmost 24 pixels,
                // show that the name is painted.
                Rectangle text = grid.GetCellDisplayRectangle(0, 0, false);
                text.Width -= 24;
                Assert.NotEqual(0, Ui.Pixels(grid, text, p => p.R + p.G + p.B < 300));

                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(grid.BeginEdit(true));
                var editor = (DataGridViewSearchListCellEditingControl)grid.EditingControl;
                Assert.Equal("上海浦东", editor.Text);
                var input = editor.Controls.OfType<TextBox>().Single();
                // Typing filters the drop list to the matching names, here one. Enter picks it,
                // and EndEdit stores its Id, 3, as the value.
                input.Text = "广";
                Assert.Equal(new object[] { "广州白云" }, editor.DropList.Items.Cast<object>().ToArray());
                Ui.Call(input, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.True(grid.EndEdit());
                Assert.Equal("3", grid.Rows[0].Cells[0].Value);
                Assert.Equal("广州白云", grid.Rows[0].Cells[0].FormattedValue);

                Assert.True(grid.BeginEdit(true));
                editor = (DataGridViewSearchListCellEditingControl)grid.EditingControl;
                input = editor.Controls.OfType<TextBox>().Single();
                // Two names match. Down is wanted and moves to the second match, then is refused
                // at the end. Up is wanted once and refused at the top, leaving index 1.
                input.Text = "上海";
                Ui.Call(input, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal(1, editor.SelectedIndex);
                Assert.True(editor.EditingControlWantsInputKey(Keys.Down, true));
                Assert.Equal("上海虹桥", editor.Text);
                Assert.False(editor.EditingControlWantsInputKey(Keys.Down, true));
                Assert.True(editor.EditingControlWantsInputKey(Keys.Up, true));
                Assert.False(editor.EditingControlWantsInputKey(Keys.Up, true));
                Assert.Equal(1, editor.SelectedIndex);
                // Text that matches nothing leaves the committed value 3 in place.
                input.Text = "成都";
                Assert.True(grid.EndEdit());
                Assert.Equal("3", grid.Rows[0].Cells[0].Value);

                // A key with no matching record is shown as its own text.
                grid.Rows.Add((object)9);
                Assert.Equal("9", grid.Rows[1].Cells[0].FormattedValue);
                // The static rendering bitmap is read before another row is added. A disposed
                // Bitmap throws ArgumentException on Width, so the old one is expected to have
                // been disposed by then.
                var shared = typeof(DataGridViewSearchListCell).GetField("renderingBitmap", BindingFlags.NonPublic | BindingFlags.Static);
                var bitmap = (Bitmap)shared.GetValue(null);
                grid.Rows.Add("1");
                Assert.Throws<ArgumentException>(() => bitmap.Width);
            }
        }

        [Fact]
        public void MapMenu_HasToolsAndKeepsCustomEntries()
        {
            using (var map = new UCMap())
            {
                var strip = map.ContextMenuStrip;
                var tools = (ToolStripMenuItem)strip.Items["Tools"];
                // The Tools menu holds three entries, and its clear entry empties SelectedShapes.
                Assert.Equal(new[] { "背景颜色", "地图旋转", "清除选中" }, tools.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                map.SelectedShapes.Add("shape");
                tools.DropDownItems["ClearSelect"].PerformClick();
                Assert.Empty(map.SelectedShapes);

                object got = null, from = null;
                // After InitMenu, a custom group added through MenuHelper appears as a second
                // top-level item with two drop-down entries. Clicking Len calls Method with the
                // map as sender and Param 42 in ExtemdEventArgs.
                map.MenuHelper.AddCustomMenu(new MenuStripDetail
                {
                    Name = "Measure", Text = "测量", Seq = 1,
                    ChildMenuStrip = new List<MenuStripDetail> { new MenuStripDetail { Name = "Len", Text = "长度", Param = 42, IsGroup = true, Method = (s, e) => { from = s; got = ((ExtemdEventArgs)e).Params; } } }
                });
                map.MenuHelper.InitMenu();
                var measure = (ToolStripMenuItem)strip.Items["Measure"];
                Assert.Equal(2, strip.Items.Count);
                Assert.Equal(2, measure.DropDownItems.Count);
                measure.DropDownItems["Len"].PerformClick();
                Assert.Equal(42, got);
                Assert.Same(map, from);
            }
        }

        private static UCMap ShownMap(Form host)
        {
            var map = new UCMap { Dock = DockStyle.Fill };
            host.Controls.Add(map);
            host.Show();
            return map;
        }

        private static void ClickTool(UCMap map, string name)
        {
            ((ToolStripMenuItem)map.ContextMenuStrip.Items["Tools"]).DropDownItems[name].PerformClick();
        }

        [Fact]
        public void MapColorForm_ShowsAndSetsMapBackColor()
        {
            using (var host = new Form())
            {
                var map = ShownMap(host);
                map.SetBackColor(Color.Red);
                ClickTool(map, "BackColor");
                // The colour form is hosted among the map's own controls. It shows the current
                // colour as the text box's back colour and the GetBackColor string as its text.
                var form = map.Controls.OfType<FrmMapColorManage>().Single();
                var txt = Ui.Field<TextBox>(form, "txtColor");
                Assert.Equal(Color.Red.ToArgb(), txt.BackColor.ToArgb());
                Assert.Equal(map.GetBackColor().ToString(), txt.Text);

                // The colour dialog is preset to blue and answered with OK, so the mouse click on
                // the text box sets the map to blue.
                Ui.Field<ColorDialog>(form, "cdSel").Color = Color.Blue;
                AnswerNextDialog(host, DialogResult.OK);
                Ui.Call(txt, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.Equal(Color.Blue.ToArgb(), map.BackColor.ToArgb());
                Assert.Equal(map.GetBackColor().ToString(), txt.Text);
            }
        }

        [Fact]
        public void RotationForm_RotatesBySliderAndTypedAngle()
        {
            using (var host = new Form())
            {
                var map = ShownMap(host);
                // 390 degrees shows as 30 on the slider. Moving the slider rotates the map and
                // updates the text.
                map.SetRatition(390);
                ClickTool(map, "Rotate");
                // The rotation form opens as a form owned by the host.
                using (var form = host.OwnedForms.OfType<FrmRotation>().Single())
                {
                    var bar = Ui.Field<TrackBar>(form, "tbAngle");
                    var txt = Ui.Field<TextBox>(form, "txtAngel");
                    Assert.Equal(30, bar.Value);
                    bar.Value = 90;
                    Assert.Equal(90, map.GetRatition());
                    Assert.Equal("90", txt.Text);

                    // An angle typed and confirmed with Enter rotates the map and moves the
                    // slider. 400 is refused, and both stay at 45.
                    txt.Text = "45";
                    Ui.Call(txt, "OnKeyPress", new KeyPressEventArgs((char)Keys.Enter));
                    Assert.Equal(45, map.GetRatition());
                    Assert.Equal(45, bar.Value);

                    txt.Text = "400";
                    Ui.Call(txt, "OnKeyPress", new KeyPressEventArgs((char)Keys.Enter));
                    Assert.Equal(45, map.GetRatition());
                    Assert.Equal(45, bar.Value);
                }
            }
        }
    }
}
