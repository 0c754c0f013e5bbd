/*
 * Wraps a checkbox TreeView in a user control, with a label below it showing a total item count
 * and the number of checked leaves. On load, the caller's CreateTreeNodesEvent handler fills the
 * tree. Nodes whose ForeColor is Color.Gray count as disabled, and the Before* handlers cancel
 * selecting or checking them. A user check runs SetNodeChecked down the subtree, which keeps
 * _SelectedList (the IBaseDal tags of checked nodes, matched by Key) in step, then raises
 * AfterCheckNode and refreshes the label. The owner-draw handler paints each parent's box from the
 * state of its leaves and grays a parent whose leaves are all gray.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.InterfaceDal;

namespace SyleNo.MyControl.MyControl
{
    public class MyCheckTreeViewList : UserControl
    {
        /// <summary>
        /// Scratch counter used only while drawing a parent node.
        /// </summary>
        private int checkedCount;
        /// <summary>
        /// Item name shown in the label; the string constructor can replace it.
        /// </summary>
        private string _TypeName = "停机位";
        /// <summary>
        /// 画刷
        /// </summary>
        private Brush brush;
        /// <summary>
        /// 点
        /// </summary>
        private Point checkBoxLocation;

        private System.ComponentModel.IContainer components;
        private SyleNo.MyControl.Controls.VpTableLayoutPanel vpTableLayoutPanel1;
        private SyleNo.MyControl.Controls.VpTableLayoutPanel vpTableLayoutPanel2;
        private Label lbMsg;
        private TreeView tvMain;

        public MyCheckTreeViewList()
        {
            #region 设置自绘样式
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            #endregion

            InitializeComponent();

            // Copies the control's font, because DrawNode draws text with treeView.Font.
            tvMain.Font = this.Font;
            tvMain.BorderStyle = BorderStyle.None;
            tvMain.DrawMode = TreeViewDrawMode.OwnerDrawText;
            tvMain.CheckBoxes = true;

            //绑定复选框点击之后的事件，为了处理父节点样式问题
            tvMain.AfterCheck += new TreeViewEventHandler(tvMain_AfterCheck);
            //绘制节点
            tvMain.DrawNode += new DrawTreeNodeEventHandler(tvMain_DrawNode);
            //绑定在节点被checked之前引发事件
            tvMain.BeforeCheck += new TreeViewCancelEventHandler(tvMain_BeforeCheck);
            //绑定在节点被选中之前引发事件
            tvMain.BeforeSelect += new TreeViewCancelEventHandler(tvMain_BeforeSelect);
        }

        /// <summary>
        /// 节点被选中之前引发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMain_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Gray is the disabled marker, so a gray node cannot be selected.
            if (e.Node != null && e.Node.ForeColor == Color.Gray)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// 节点被check之前引发的事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMain_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node != null && e.Node.ForeColor == Color.Gray)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 通过key值查找树节点。
        /// </summary>
        public TreeNode FindNode(string key)
        {
            // Searches node Names (the TreeNode key) across the whole tree. The first match wins,
            // and no match gives null.
            var matches = tvMain.Nodes.Find(key, true);
            return matches != null && matches.Length != 0 ? matches[0] : null;
        }
        public void SetNodeEnabled(bool state,TreeNode node)
        {
            if (node != null)
            {
                // Checked is set before the color changes. Disabling an enabled node unticks it
                // and then grays it. Re-enabling a gray node with true leaves its tick as it was,
                // because BeforeCheck still sees gray and cancels. Setting Checked from code
                // raises AfterCheck with TreeViewAction.Unknown, which tvMain_AfterCheck ignores,
                // so _SelectedList does not change here.
                node.Checked = state;
                if (!state)
                {
                    node.ForeColor = Color.Gray;
                }
                else
                {
                    // Any color other than gray counts as enabled; DrawNode paints enabled text in
                    // black either way.
                    node.ForeColor = SystemColors.Control;
                }
            }
        }
        /// <summary>
        /// Null until OnLoad creates it, so SelectedList returns null before the control loads.
        /// </summary>
        protected List<IBaseDal> _SelectedList;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _SelectedList = new List<IBaseDal>();
            // The caller's handler builds the nodes here; with no handler attached, no nodes are
            // added.
            _CreateTreeNodesEvent?.Invoke(tvMain);

            tvMain.CollapseAll();
            // TreeNodeCount is whatever the caller set beforehand; SelectedNodeCount counts the
            // checked leaves at this moment.
            lbMsg.Text = $"共有{_TypeName}: {TreeNodeCount} 项,已选{_TypeName}: {SelectedNodeCount} 项";

        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMain_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            TreeView treeView = sender as TreeView;//触发控件
            // Reset for each node because the field is shared between calls.
            brush = Brushes.Black;
            if (e.Node.ForeColor == Color.Gray)
            {
                // A disabled node gets a grayed, unchecked box drawn at the checkbox position,
                // whatever its Checked value is.
                checkBoxLocation = e.Bounds.Location;
                checkBoxLocation.X -= 12;
                checkBoxLocation.Y += 5;
                CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                brush = Brushes.Gray;
            }

            // A parent's box is redrawn from the state of every leaf below it. For example, 2 of 3
            // leaves checked gives mixed, and 3 of 3 gives checked.
            if (e.Node.Nodes.Count > 0)
            {

                checkedCount = 0;
                int count = 0;
                List<TreeNode> leaves = GetLeafNodes(e.Node).ToList();
                foreach (TreeNode node in leaves)
                {
                    if (node.ForeColor == Color.Gray)
                    {
                        count++;
                    }
                    if (node.Checked)
                    {
                        checkedCount++;
                    }
                }
                // The parent's box is drawn over the native one, at the same offset used for
                // disabled nodes.
                checkBoxLocation = e.Bounds.Location;
                checkBoxLocation.X -= 12;
                checkBoxLocation.Y += 5;
                if (checkedCount > 0)
                {
                    if (checkedCount < leaves.Count)
                    {
                        //子节点被部分选中
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal);
                    }
                    else if (checkedCount == leaves.Count)
                    {
                        //子节点均被选中
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
                    }
                }
                else
                {
                    //均不选中的样式
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                }
                // Once every leaf below it is gray, the parent turns gray too, and the Before*
                // handlers then block it.
                if (count == leaves.Count)//子节点不可编辑
                {
                    if (e.Node.ForeColor != Color.Gray)
                    {
                        e.Node.ForeColor = Color.Gray;
                    }
                }
                else if (e.Node.ForeColor != SystemColors.Control)
                {
                    // When any leaf is enabled again, the parent returns to enabled, so a parent's
                    // gray follows its leaves on each repaint.
                    e.Node.ForeColor = SystemColors.Control;
                }
            }

            //绘制文本
            if (e.Bounds.Location.X > 0)
            {
                var font = treeView.Font;
                e.Graphics.DrawString(e.Node.Text, font, brush, e.Bounds.Left + 5, e.Bounds.Top + 5);
            }
        }

        /// <summary>
        /// Returns every leaf below the node, in tree order.
        /// </summary>
        private IEnumerable<TreeNode> GetLeafNodes(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Count > 0 ? GetLeafNodes(t) : new[] { t });
        }

        /// <summary>
        /// Follows the first child at every level and returns the first leaf it reaches; a node
        /// with no children returns itself.
        /// </summary>
        public virtual TreeNode FindNode(TreeNode node)
        {
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (TreeNode item in node.Nodes)
                {
                    return FindNode(item);
                }
            }
            return node;
        }

        /// <summary>
        /// 返回选择的节点
        /// </summary>
        public virtual List<TreeNode> ResultSelectedNodes
        {
            get
            {
                // Collects only leaves. Top-level nodes are walked into but never added
                // themselves, so a checked root with no children is never listed.
                List<TreeNode> list = new List<TreeNode>();
                foreach (TreeNode node in tvMain.Nodes)
                {
                    GetSelectedChildNode(node, ref list);
                }
                return list;
            }
        }

        public TreeView TreeViewMain
        { get { return tvMain; } }

        /// <summary>
        /// 展开节点及其所有父节点
        /// </summary>
        /// <param name="node"></param>
        public virtual void ExpandTreeNode(TreeNode node)
        {
            if (node != null)
            {
                // Expands upward until the root's null parent ends the recursion, which makes the
                // node visible.
                node.Expand();
                this.ExpandTreeNode(node.Parent);
            }
        }

        /// <summary>
        /// 自定义 复选框点击之后的事件
        /// </summary>
        public event DelegateAfterCheckNode AfterCheckNode
        {
            // Only one handler is kept: an add while one is attached is ignored, and a remove
            // frees the slot for the next add.
            add { if (_AfterCheckNode == null) { _AfterCheckNode += value; } }
            remove { _AfterCheckNode -= value; }
        }

        private DelegateAfterCheckNode _AfterCheckNode;

        /// <summary>
        /// 复选框点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvMain_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Unknown marks a change made from code, such as the Checked sets inside
            // SetNodeChecked, so those do not recurse again. Only user clicks and keys start the
            // propagation.
            if (e.Action != TreeViewAction.Unknown)
            {
                var node = e.Node;
                // Propagation runs before the callback, so the handler sees the subtree and
                // _SelectedList already updated.
                SetNodeChecked(node.Checked, node, ref _SelectedList);

                _AfterCheckNode?.Invoke(sender, e);
                lbMsg.Text = $"共有{_TypeName}: {TreeNodeCount} 项,已选{_TypeName}:{SelectedNodeCount} 项";
            }
        }
        private void GetSelectedChildNode(TreeNode treeNode, ref List<TreeNode> nodes)
        {
            // Only leaves are added; a parent's own Checked value is ignored.
            foreach (TreeNode item in treeNode.Nodes)
            {
                if (item.Nodes.Count > 0)
                {
                    GetSelectedChildNode(item, ref nodes);
                }
                else if (item.Checked)
                {
                    nodes.Add(item);
                }
            }
        }

        /// <summary>
        /// Same walk as GetSelectedChildNode, counting instead of collecting.
        /// </summary>
        private void GetSelectedNodeCount(TreeNode treeNode, ref int count)
        {
            foreach (TreeNode item in treeNode.Nodes)
            {
                if (item.Nodes.Count > 0)
                {
                    GetSelectedNodeCount(item, ref count);
                }
                else if (item.Checked)
                {
                    count += 1;
                }
            }
        }

        private int SelectedNodeCount
        {
            get
            {
                int count = 0;
                foreach (TreeNode node in tvMain.Nodes)
                {
                    GetSelectedNodeCount(node, ref count);
                }
                return count;
            }
        }

        private int _TreeNodeCount;

        /// <summary>
        /// Not computed from the tree; the caller sets it and the label shows it.
        /// </summary>
        public int TreeNodeCount
        {
            get { return _TreeNodeCount; }
            set { _TreeNodeCount = value; }
        }

        private string _ProcType;

        public string ProcType
        {
            get { return _ProcType; }
            set { _ProcType = value; }
        }

        /// <summary>
        /// Write-only pass-throughs to the message label's colors.
        /// </summary>
        public System.Drawing.Color MsgForeColor { set { lbMsg.ForeColor = value; } }
        public System.Drawing.Color MsgBackColor { set { lbMsg.BackColor = value; } }

        public event DelegateCreateTreeNodes CreateTreeNodesEvent
        {
            // Same single-handler rule as AfterCheckNode.
            add { if (_CreateTreeNodesEvent == null) { _CreateTreeNodesEvent += value; } }
            remove { _CreateTreeNodesEvent -= value; }
        }

        private DelegateCreateTreeNodes _CreateTreeNodesEvent;

        public List<IBaseDal> SelectedList
        {
            get { return _SelectedList; }
        }


        public MyCheckTreeViewList(string typeName) : this()
        {
            // A null or empty name keeps the default.
            if (!string.IsNullOrEmpty(typeName))
            {
                _TypeName = typeName;
            }
        }

        /// <summary>
        /// 自定义全部选择之后的事件
        /// </summary>
        public event DelegateCheckAllEvent CheckAllEvent
        {
            // Same single-handler rule as AfterCheckNode.
            add { if (_CheckAllEvent == null) { _CheckAllEvent += value; } }
            remove { _CheckAllEvent -= value; }
        }
        private DelegateCheckAllEvent _CheckAllEvent;

        private void CbAll_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the node and all its descendants to isChecked. For each node with a Tag, the list follows
        /// the node's tick by Key: a ticked node is added once, an unticked one removed. A disabled
        /// node keeps its tick, because BeforeCheck cancels the change.
        /// </summary>
        private void SetNodeChecked(bool isChecked, TreeNode node, ref List<IBaseDal> list)
        {
            //递归向下，设置子节点的状态
            if (node != null)
            {
                // This raises AfterCheck with TreeViewAction.Unknown, which the handler skips, so
                // the recursion below is the only propagation.
                node.Checked = isChecked;
                if (node.Tag != null)
                {
                    // Matches by Key, not by reference, so a different object with the same Key
                    // counts as already present.
                    var listIndex = list?.FindIndex(t => t.Key == (node.Tag as IBaseDal).Key) ?? -1;
                    // Example: unticking a parent whose gray child was ticked leaves that child
                    // ticked, so the child's tag stays in the list.
                    if (listIndex > -1 && !node.Checked)
                    {
                        list.RemoveAt(listIndex);
                    }
                    else if (listIndex == -1 && node.Checked)
                    {
                        list.Add(node.Tag as IBaseDal);
                    }
                }
            }
            // Children are visited after the node itself, depth first.
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (TreeNode item in node.Nodes)
                {
                    SetNodeChecked(isChecked, item, ref list);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table: the tree fills the percent row, and the message label sits
        /// below it in a 30-pixel row inside a nested one-cell table.
        /// </summary>
        private void InitializeComponent()
        {
            this.vpTableLayoutPanel1 = new SyleNo.MyControl.Controls.VpTableLayoutPanel();
            this.vpTableLayoutPanel2 = new SyleNo.MyControl.Controls.VpTableLayoutPanel();
            this.lbMsg = new System.Windows.Forms.Label();
            this.tvMain = new System.Windows.Forms.TreeView();
            this.vpTableLayoutPanel1.SuspendLayout();
            this.vpTableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // vpTableLayoutPanel1
            // 
            this.vpTableLayoutPanel1.BorderColor = System.Drawing.Color.FromArgb(182, 168, 192);
            this.vpTableLayoutPanel1.ColumnCount = 1;
            this.vpTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel1.Controls.Add(this.vpTableLayoutPanel2, 0, 1);
            this.vpTableLayoutPanel1.Controls.Add(this.tvMain, 0, 0);
            this.vpTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.vpTableLayoutPanel1.Name = "vpTableLayoutPanel1";
            this.vpTableLayoutPanel1.RowCount = 2;
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.vpTableLayoutPanel1.Size = new System.Drawing.Size(237, 173);
            this.vpTableLayoutPanel1.TabIndex = 1;
            // 
            // vpTableLayoutPanel2
            // 
            this.vpTableLayoutPanel2.BorderColor = System.Drawing.Color.FromArgb(182, 168, 192);
            this.vpTableLayoutPanel2.ColumnCount = 1;
            this.vpTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.vpTableLayoutPanel2.Controls.Add(this.lbMsg, 0, 0);
            this.vpTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel2.Location = new System.Drawing.Point(0, 143);
            this.vpTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel2.Name = "vpTableLayoutPanel2";
            this.vpTableLayoutPanel2.RowCount = 1;
            this.vpTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel2.Size = new System.Drawing.Size(237, 30);
            this.vpTableLayoutPanel2.TabIndex = 1;
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMsg.ForeColor = System.Drawing.SystemColors.Control;
            this.lbMsg.Location = new System.Drawing.Point(3, 3);
            this.lbMsg.Margin = new System.Windows.Forms.Padding(3);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(231, 24);
            this.lbMsg.TabIndex = 1;
            this.lbMsg.Text = "1231";
            this.lbMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tvMain
            // 
            this.tvMain.BackColor = System.Drawing.SystemColors.Control;
            this.tvMain.CheckBoxes = true;
            this.tvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMain.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvMain.FullRowSelect = true;
            this.tvMain.HotTracking = true;
            this.tvMain.Indent = 10;
            this.tvMain.ItemHeight = 25;
            this.tvMain.Location = new System.Drawing.Point(3, 3);
            this.tvMain.Name = "tvMain";
            this.tvMain.ShowNodeToolTips = true;
            this.tvMain.Size = new System.Drawing.Size(231, 137);
            this.tvMain.TabIndex = 2;
            // 
            // MyCheckTreeViewList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.Controls.Add(this.vpTableLayoutPanel1);
            this.Name = "MyCheckTreeViewList";
            this.Size = new System.Drawing.Size(237, 173);
            this.vpTableLayoutPanel1.ResumeLayout(false);
            this.vpTableLayoutPanel2.ResumeLayout(false);
            this.vpTableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Signature of AfterCheckNode, taking the same arguments as TreeView's AfterCheck.
        /// </summary>
        public delegate void DelegateAfterCheckNode(object sender, TreeViewEventArgs e);

        /// <summary>
        /// Signature of CheckAllEvent, which also passes a check state and the tree.
        /// </summary>
        public delegate void DelegateCheckAllEvent(object sender, EventArgs e, bool state, TreeView tv);
        /// <summary>
        /// Handler that fills the passed tree during OnLoad.
        /// </summary>
        public delegate void DelegateCreateTreeNodes(TreeView tv);

    }
}
