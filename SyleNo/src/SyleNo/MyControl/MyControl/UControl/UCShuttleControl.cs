/*
 * Shows two lists of check boxes side by side and lets the user move items between them. InitData
 * turns each IBaseDal into a CheckBox, with the Key as Name, the Value as text and the item itself
 * as Tag. It puts every box in flpRight, then moves the boxes whose keys appear in the left list
 * into flpLeft. The arrow images move checked boxes across, the text box filters only the right
 * list, and each select-all box sets every box in its own panel. Which panel holds a box is the
 * only record of its side. LeftTargetData reads flpLeft back for the host's SaveEvent handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.MyControl.Common.Helper;
using SyleNo.MyControl.Controls;

namespace SyleNo.MyControl.MyControl.UControl
{
    /// <summary>
    /// 穿梭框
    /// </summary>
    public class UCShuttleControl : UserControl
    {
        /// <summary>
        /// 左边默认选中的数据
        /// </summary>
        private List<IBaseDal> _LeftInitData;
        public VpDataState ControlState;

        public UCShuttleControl()
        {
            // InitializeComponent wires btnSave, txtValue and pbSearch itself, while the arrow
            // images and the two select-all boxes are wired by the lines below.
            InitializeComponent();
            // This runs after InitializeComponent, so the theme colour replaces the colours set in
            // the designer.
            tableLayoutPanel1.BackColor = tableLayoutPanel2.BackColor = vpTableLayoutPanel1.BackColor = vpTableLayoutPanel2.BackColor = vpTableLayoutPanel3.BackColor = vpTableLayoutPanel4.BackColor = vpTableLayoutPanel5.BackColor = this.BackColor = ExportsTheme.CurrentTheme.BaseColor;
            // Removing before adding keeps exactly one subscription of each handler.
            cbLeftAll.CheckedChanged -= CbLeftAll_CheckedChanged;
            cbLeftAll.CheckedChanged += CbLeftAll_CheckedChanged;
            cbRightAll.CheckedChanged -= CbRightAll_CheckedChanged;
            cbRightAll.CheckedChanged += CbRightAll_CheckedChanged;
            pbToLeft.Click -= PbToLeft_Click;
            pbToLeft.Click += PbToLeft_Click;
            pbToRight.Click -= PbToRight_Click;
            pbToRight.Click += PbToRight_Click;
        }

        /// <summary>
        /// 左边数据
        /// </summary>
        public List<IBaseDal> LeftTargetData
        {
            get
            {
                // This is read from the boxes currently in flpLeft, in display order, so it
                // reflects every move made since InitData.
                List<CheckBox> cbs = flpLeft.Controls.OfType<CheckBox>().ToList();
                List<IBaseDal> result = new List<IBaseDal>();
                foreach (CheckBox item in cbs)
                {
                    // CreateItems gives every box an IBaseDal Tag, so each entry here is the same
                    // object that was passed to InitData.
                    result.Add(item.Tag as IBaseDal);
                }
                return result;
            }
        }
        /// <summary>
        /// 左边初始化数据
        /// </summary>
        public List<IBaseDal> LeftInitData
        {
            // This is null until InitData has run.
            get { return _LeftInitData; }
        }

        /// <summary>
        /// 右移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PbToRight_Click(object sender, EventArgs e)
        {
            // The checked boxes are copied to a list before any move. Adding a box to flpRight
            // takes it out of flpLeft, because a control has one parent, and that would otherwise
            // upset the enumeration.
            List<CheckBox> cbs = flpLeft.Controls.OfType<CheckBox>().Where(t => t.CheckState == CheckState.Checked).ToList();
            // The lambda captures cb, which is a new variable on each foreach pass, so each queued
            // move works on its own box.
            foreach (CheckBox cb in cbs)
            {
                // The panel change is handed to ThreadHelper.RunInMainThread together with
                // flpRight, from inside a ThreadHelper.RunAsync call made once per box.
                ThreadHelper.RunAsync(() =>
                    {
                        ThreadHelper.RunInMainThread(
                            () =>
                            {
                                // Moved boxes keep their checked state, and the right-side filter
                                // is not reapplied here. A box moved in therefore shows even when
                                // its text does not match txtValue, until the text changes or
                                // pbSearch is clicked.
                                flpRight.Controls.Add(cb);
                                // The box is placed at the child index given by its TabIndex, so
                                // its place in the panel follows that value rather than the order
                                // of the clicks.
                                flpRight.Controls.SetChildIndex(cb, cb.TabIndex);
                            }, flpRight);
                    });
            }
        }
        /// <summary>
        /// 左移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PbToLeft_Click(object sender, EventArgs e)
        {
            // Only the boxes that the text filter shows are moved.
            List<CheckBox> cbs = flpRight.Controls.OfType<CheckBox>().Where(t => t.Visible && t.CheckState == CheckState.Checked).ToList();
            foreach (CheckBox cb in cbs)
            {
                ThreadHelper.RunAsync(() =>
                {
                    ThreadHelper.RunInMainThread(
                        () =>
                        {
                            // Boxes arrive still checked, so pressing the other arrow straight
                            // away sends them back.
                            flpLeft.Controls.Add(cb);
                            // The same TabIndex placement as in PbToRight_Click keeps both panels
                            // ordered the same way.
                            flpLeft.Controls.SetChildIndex(cb, cb.TabIndex);
                        }, flpLeft);
                });
            }
        }

        /// <summary>
        /// 右侧全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbRightAll_CheckedChanged(object sender, EventArgs e)
        {
            // Setting CheckState on the item boxes raises nothing in this control, because only
            // the two select-all boxes have CheckedChanged handlers.
            CheckState state = cbRightAll.CheckState;
            // This also sets boxes that the text filter has hidden, but the move-to-left button
            // carries only the shown ones.
            foreach (var control in flpRight.Controls.OfType<CheckBox>())
            {
                control.CheckState = state;
            }
        }
        /// <summary>
        /// 左侧全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbLeftAll_CheckedChanged(object sender, EventArgs e)
        {
            CheckState state = cbLeftAll.CheckState;
            // flpLeft has no filter, and PbToRight_Click takes every checked box in it, so
            // checking this box and then pressing the right arrow empties the left list.
            foreach (var control in flpLeft.Controls.OfType<CheckBox>())
            {
                control.CheckState = state;
            }
        }
        /// <summary>
        /// 初始化选项
        /// </summary>
        /// <param name="boxes"></param>
        /// <param name="panel"></param>
        private void InitItem(List<CheckBox> boxes, FlowLayoutPanel panel)
        {
            // Clear only detaches the current boxes, so a second InitData call starts from empty
            // panels.
            panel.Controls.Clear();
            if (boxes != null && boxes.Count > 0)
            {
                for (int i = 0; i < boxes.Count; i++)
                {
                    var item = boxes[i];
                    panel.Controls.Add(item);
                    // Each box is placed at the end of the panel, so the panel keeps the order of
                    // the list.
                    panel.Controls.SetChildIndex(item, i + 1);
                    // A flow break after every box puts each item on its own row.
                    panel.SetFlowBreak(item, true);
                }
            }
        }
        /// <summary>
        /// 创建选项
        /// </summary>
        /// <param name="dals"></param>
        /// <returns></returns>
        private List<CheckBox> CreateItems(List<IBaseDal> dals)
        {
            List<CheckBox> cbs = new List<CheckBox>();
            // A null or empty list gives an empty result, which InitItem turns into an empty
            // panel.
            if (dals != null && dals.Count > 0)
            {
                for (int i = 0; i < dals.Count; i++)
                {
                    // Name carries the Key used for matching in InitData. Tag carries the IBaseDal
                    // that LeftTargetData hands back.
                    CheckBox cb = new CheckBox() { Name = dals[i].Key, Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))), Text = dals[i].Value, Tag = dals[i] };
                    cbs.Add(cb);
                }
            }
            return cbs;
        }
        /// <summary>
        /// 初始赋值
        /// </summary>
        /// <param name="leftDals"></param>
        /// <param name="dataDals"></param>
        public void InitData(List<IBaseDal> leftDals, List<IBaseDal> dataDals)
        {
            // Reset on every call. The list ends up holding only the left items that were found
            // among dataDals, in leftDals order. leftDals must not be null, because the foreach
            // below reads it.
            _LeftInitData = new List<IBaseDal>();
            // Every item goes to the right side first. The left side is then built by taking boxes
            // out of it, so an item never shows on both sides.
            var rightCb = CreateItems(dataDals);
            InitItem(rightCb, flpRight);
            // This query is lazy and is re-run on every pass of the loop below. A box already
            // moved to flpLeft no longer matches, so a key repeated in leftDals moves only once.
            var rightCbs = flpRight.Controls.OfType<CheckBox>();
            // Boxes from an earlier call are detached here rather than reused.
            flpLeft.Controls.Clear();
            // For example, with dataDals keys A, B and C and leftDals keys C and X, flpRight ends
            // with A and B, flpLeft holds C, and X is ignored.
            foreach (IBaseDal item in leftDals)
            {
                // Boxes are matched by Name, which CreateItems sets to the item's Key. If dataDals
                // repeats a key, only the first box with it is taken. Keys in leftDals that are
                // absent from dataDals are skipped.
                CheckBox cb = rightCbs.Where(t => t.Name == item.Key).FirstOrDefault();
                if (cb != null)
                {
                    // Adding the box here also takes it out of flpRight, since a control has only
                    // one parent.
                    flpLeft.Controls.Add(cb);
                    flpLeft.Controls.SetChildIndex(cb, cb.TabIndex);
                    // The Tag is the dataDals object, not the leftDals one, so LeftInitData and
                    // LeftTargetData hold the same instances and can be compared by reference.
                    _LeftInitData.Add(cb.Tag as IBaseDal);
                }
            }
        }
        /// <summary>
        /// 右侧查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            // The filter text is trimmed, and matching is a case-sensitive substring test. Empty
            // or blank text shows every box. Only the right list is filtered.
            flpRight.Controls.OfType<CheckBox>().ForEach(t =>
            {
                if (!string.IsNullOrEmpty(txtValue.Text.Trim()))
                {
                    t.Visible = false;
                    // For example, the filter "ab" shows a box with the text "Tab" but hides one
                    // with "AB", because string.Contains compares ordinally and is case-sensitive.
                    if (t.Text.Contains(txtValue.Text.Trim()))
                    {
                        t.Visible = true;
                    }
                }
                else
                {
                    t.Visible = true;
                }
            });
        }
        //右侧查询
        private void pbSearch_Click(object sender, EventArgs e)
        {
            // This reapplies the same filter as txtValue_TextChanged.
            flpRight.Controls.OfType<CheckBox>().ForEach(t =>
            {
                // The boxes in flpLeft keep whatever Visible state they already had.
                if (!string.IsNullOrEmpty(txtValue.Text.Trim()))
                {
                    t.Visible = false;
                    if (t.Text.Contains(txtValue.Text.Trim()))
                    {
                        t.Visible = true;
                    }
                }
                else
                {
                    t.Visible = true;
                }
            });
        }
        /// <summary>
        /// Only the first handler is kept. Further adds are ignored while one is attached, so a
        /// host must remove the old handler before it can attach a new one.
        /// </summary>
        public event DelegateEvent SaveEvent
        {
            add
            {
                if (_SaveEvent == null)
                {
                    _SaveEvent += value;
                }
            }
            remove
            {
                // Removing a handler that was never added leaves the field unchanged, as delegate
                // subtraction does.
                _SaveEvent -= value;
            }
        }
        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">e</param>
        /// <param name="my">自己</param>
        public delegate void DelegateEvent(object sender, EventArgs e, UCShuttleControl my);
        /// <summary>
        /// 委托
        /// </summary>
        private DelegateEvent _SaveEvent;
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no host handler attached, an error is shown and nothing is saved.
            if (_SaveEvent == null)
            {
                MessageHelper.Intance.Error("请在调用控件UCShuttleControl中实现SaveEvent保存事件", null);
                return;
            }
            // The sender is btnSave. The control passes itself as the third argument, so the
            // handler can read LeftTargetData and LeftInitData from it.
            _SaveEvent(sender, e, this);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components is never created in InitializeComponent, so here base.Dispose alone
            // disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three columns. The left list sits below the save button, a 30-pixel middle column
        /// holds the two arrow images in its two fixed rows, and the right list sits below the
        /// filter box. Each list panel has a select-all box above it, and each list panel scrolls
        /// by itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.vpTableLayoutPanel1 = new VpTableLayoutPanel();
            this.vpTableLayoutPanel4 = new VpTableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.cbLeftAll = new System.Windows.Forms.CheckBox();
            this.vpTableLayoutPanel5 = new VpTableLayoutPanel();
            this.btnSave = new VpButton();
            this.vpTableLayoutPanel2 = new VpTableLayoutPanel();
            this.pbToLeft = new System.Windows.Forms.PictureBox();
            this.pbToRight = new System.Windows.Forms.PictureBox();
            this.vpTableLayoutPanel3 = new VpTableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flpRight = new System.Windows.Forms.FlowLayoutPanel();
            this.cbRightAll = new System.Windows.Forms.CheckBox();
            this.vpTableLayoutPanel1.SuspendLayout();
            this.vpTableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.vpTableLayoutPanel5.SuspendLayout();
            this.vpTableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbToLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbToRight)).BeginInit();
            this.vpTableLayoutPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vpTableLayoutPanel1
            // 
            this.vpTableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.vpTableLayoutPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel1.ColumnCount = 3;
            this.vpTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.vpTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel1.Controls.Add(this.vpTableLayoutPanel4, 0, 0);
            this.vpTableLayoutPanel1.Controls.Add(this.vpTableLayoutPanel2, 1, 0);
            this.vpTableLayoutPanel1.Controls.Add(this.vpTableLayoutPanel3, 2, 0);
            this.vpTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.vpTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.vpTableLayoutPanel1.Name = "vpTableLayoutPanel1";
            this.vpTableLayoutPanel1.RowCount = 1;
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel1.Size = new System.Drawing.Size(364, 597);
            this.vpTableLayoutPanel1.TabIndex = 1;
            // 
            // vpTableLayoutPanel4
            // 
            this.vpTableLayoutPanel4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel4.ColumnCount = 1;
            this.vpTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel4.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.vpTableLayoutPanel4.Controls.Add(this.vpTableLayoutPanel5, 0, 0);
            this.vpTableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.vpTableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel4.Name = "vpTableLayoutPanel4";
            this.vpTableLayoutPanel4.RowCount = 2;
            this.vpTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.vpTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel4.Size = new System.Drawing.Size(167, 597);
            this.vpTableLayoutPanel4.TabIndex = 2;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.flpLeft, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbLeftAll, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 30);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(167, 567);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // flpLeft
            // 
            this.flpLeft.AllowDrop = true;
            this.flpLeft.AutoScroll = true;
            this.flpLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpLeft.ForeColor = System.Drawing.SystemColors.Control;
            this.flpLeft.Location = new System.Drawing.Point(1, 30);
            this.flpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(166, 537);
            this.flpLeft.TabIndex = 4;
            // 
            // cbLeftAll
            // 
            this.cbLeftAll.AutoSize = true;
            this.cbLeftAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbLeftAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbLeftAll.ForeColor = System.Drawing.SystemColors.Control;
            this.cbLeftAll.Location = new System.Drawing.Point(4, 3);
            this.cbLeftAll.Name = "cbLeftAll";
            this.cbLeftAll.Padding = new System.Windows.Forms.Padding(3);
            this.cbLeftAll.Size = new System.Drawing.Size(160, 24);
            this.cbLeftAll.TabIndex = 0;
            this.cbLeftAll.Text = "全选";
            this.cbLeftAll.UseVisualStyleBackColor = true;
            // 
            // vpTableLayoutPanel5
            // 
            this.vpTableLayoutPanel5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel5.ColumnCount = 3;
            this.vpTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.vpTableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel5.Controls.Add(this.btnSave, 1, 0);
            this.vpTableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.vpTableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel5.Name = "vpTableLayoutPanel5";
            this.vpTableLayoutPanel5.RowCount = 1;
            this.vpTableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel5.Size = new System.Drawing.Size(99, 30);
            this.vpTableLayoutPanel5.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.CanChoose = false;
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSave.Image = null;
            this.btnSave.IsSelectState = false;
            this.btnSave.Location = new System.Drawing.Point(18, 4);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(62, 22);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // vpTableLayoutPanel2
            // 
            this.vpTableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.vpTableLayoutPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel2.ColumnCount = 1;
            this.vpTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel2.Controls.Add(this.pbToLeft, 0, 1);
            this.vpTableLayoutPanel2.Controls.Add(this.pbToRight, 0, 2);
            this.vpTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel2.Location = new System.Drawing.Point(167, 0);
            this.vpTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel2.Name = "vpTableLayoutPanel2";
            this.vpTableLayoutPanel2.RowCount = 4;
            this.vpTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.vpTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.vpTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel2.Size = new System.Drawing.Size(30, 597);
            this.vpTableLayoutPanel2.TabIndex = 0;
            // 
            // pbToLeft
            // 
            this.pbToLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbToLeft.Image = global::SyleNo.MyControl.Properties.Resources.toLeft;
            this.pbToLeft.Location = new System.Drawing.Point(0, 268);
            this.pbToLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pbToLeft.Name = "pbToLeft";
            this.pbToLeft.Size = new System.Drawing.Size(30, 30);
            this.pbToLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbToLeft.TabIndex = 1;
            this.pbToLeft.TabStop = false;
            // 
            // pbToRight
            // 
            this.pbToRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbToRight.Image = global::SyleNo.MyControl.Properties.Resources.toRight;
            this.pbToRight.Location = new System.Drawing.Point(0, 298);
            this.pbToRight.Margin = new System.Windows.Forms.Padding(0);
            this.pbToRight.Name = "pbToRight";
            this.pbToRight.Size = new System.Drawing.Size(30, 30);
            this.pbToRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbToRight.TabIndex = 0;
            this.pbToRight.TabStop = false;
            // 
            // vpTableLayoutPanel3
            // 
            this.vpTableLayoutPanel3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel3.ColumnCount = 1;
            this.vpTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel3.Controls.Add(this.panel1, 0, 0);
            this.vpTableLayoutPanel3.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.vpTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel3.Location = new System.Drawing.Point(197, 0);
            this.vpTableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel3.Name = "vpTableLayoutPanel3";
            this.vpTableLayoutPanel3.RowCount = 2;
            this.vpTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.vpTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel3.Size = new System.Drawing.Size(167, 597);
            this.vpTableLayoutPanel3.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtValue);
            this.panel1.Controls.Add(this.pbSearch);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 4);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(161, 22);
            this.panel1.TabIndex = 1;
            // 
            // txtValue
            // 
            this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtValue.Location = new System.Drawing.Point(0, 0);
            this.txtValue.Margin = new System.Windows.Forms.Padding(0);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(133, 21);
            this.txtValue.TabIndex = 1;
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            // 
            // pbSearch
            // 
            this.pbSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbSearch.Image = global::SyleNo.MyControl.Properties.Resources.searchNew;
            this.pbSearch.Location = new System.Drawing.Point(133, 0);
            this.pbSearch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.pbSearch.Size = new System.Drawing.Size(28, 22);
            this.pbSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSearch.TabIndex = 1;
            this.pbSearch.TabStop = false;
            this.pbSearch.Click += new System.EventHandler(this.pbSearch_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flpRight, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbRightAll, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 30);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(167, 567);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // flpRight
            // 
            this.flpRight.AllowDrop = true;
            this.flpRight.AutoScroll = true;
            this.flpRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpRight.ForeColor = System.Drawing.SystemColors.Control;
            this.flpRight.Location = new System.Drawing.Point(1, 30);
            this.flpRight.Margin = new System.Windows.Forms.Padding(0);
            this.flpRight.Name = "flpRight";
            this.flpRight.Size = new System.Drawing.Size(166, 537);
            this.flpRight.TabIndex = 4;
            // 
            // cbRightAll
            // 
            this.cbRightAll.AutoSize = true;
            this.cbRightAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbRightAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbRightAll.ForeColor = System.Drawing.SystemColors.Control;
            this.cbRightAll.Location = new System.Drawing.Point(4, 3);
            this.cbRightAll.Name = "cbRightAll";
            this.cbRightAll.Padding = new System.Windows.Forms.Padding(3);
            this.cbRightAll.Size = new System.Drawing.Size(160, 24);
            this.cbRightAll.TabIndex = 0;
            this.cbRightAll.Text = "全选";
            this.cbRightAll.UseVisualStyleBackColor = true;
            // 
            // UCShuttleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vpTableLayoutPanel1);
            this.Name = "UCShuttleControl";
            this.Size = new System.Drawing.Size(364, 597);
            this.vpTableLayoutPanel1.ResumeLayout(false);
            this.vpTableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.vpTableLayoutPanel5.ResumeLayout(false);
            this.vpTableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbToLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbToRight)).EndInit();
            this.vpTableLayoutPanel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private VpTableLayoutPanel vpTableLayoutPanel1;
        private VpTableLayoutPanel vpTableLayoutPanel4;
        private VpTableLayoutPanel vpTableLayoutPanel5;
        private VpButton btnSave;
        private VpTableLayoutPanel vpTableLayoutPanel2;
        private System.Windows.Forms.PictureBox pbToLeft;
        private System.Windows.Forms.PictureBox pbToRight;
        private VpTableLayoutPanel vpTableLayoutPanel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox cbRightAll;
        private System.Windows.Forms.FlowLayoutPanel flpRight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flpLeft;
        private System.Windows.Forms.CheckBox cbLeftAll;
    }
}
