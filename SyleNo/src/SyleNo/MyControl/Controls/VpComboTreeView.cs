/*
 * Builds an abstract combo box whose drop-down is a TreeView hosted in a ToolStripDropDown, and
 * mirrors the tree's node data (of type T) into the combo box items. WndProc intercepts mouse
 * clicks on the combo and uses them to toggle the popup. When the popup closes, the picked node is
 * committed through WhenTreeNodeChanged; in checkbox mode every ticked leaf is committed instead.
 * That method raises TreeNodeChanged or TreeNodesChanged and refills DataSource. Ticking cascades
 * down to the children and up to the direct parent, and nodes marked gray cannot be selected or
 * ticked. Subclasses supply how node data is read and compared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SyleNo.MyControl.Controls
{
    #region Combox with a tree control
    /// <summary>
    /// Carries the node selected before and after a single-selection commit; OldValue is null on
    /// the first commit.
    /// </summary>
    public class TreeNodeChangedEventArgs : EventArgs
    {
        private readonly TreeNode oldValue;
        private readonly TreeNode newValue;
        public TreeNodeChangedEventArgs(TreeNode oldValue, TreeNode newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }
        public TreeNode OldValue
        {
            get { return oldValue; }
        }
        public TreeNode NewValue
        {
            get { return newValue; }
        }
    }

    /// <summary>
    /// 复选框事件
    /// </summary>
    public class TreeNodesChangedEventArgs : EventArgs
    {
        /// <summary>
        /// OldValues is the previously committed list of ticked leaves, which is null before the
        /// first checkbox-mode commit.
        /// </summary>
        private readonly List<TreeNode> oldValues;
        private readonly List<TreeNode> newValues;
        public TreeNodesChangedEventArgs(List<TreeNode> oldValues, List<TreeNode> newValues)
        {
            this.oldValues = oldValues;
            this.newValues = newValues;
        }
        public List<TreeNode> OldValues
        {
            get { return oldValues; }
        }
        public List<TreeNode> NewValues
        {
            get { return newValues; }
        }
    }

    /// <summary>
    /// The items placed in DataSource are T values taken from the nodes, so SelectedItem can be
    /// cast back to T.
    /// </summary>
    public abstract class VpComboTreeView<T> : ComboBox where T : class
    {
        /// <summary>
        /// WndProc catches both the left-button-down and the double-click message, and each one
        /// toggles the popup.
        /// </summary>
        protected const int WM_LBUTTONDOWN = 0x201;
        protected const int WM_LBUTTONDBLCLK = 0x0203;
        protected const int WM_PAINT = 0x000F;

        protected TreeView treeView;
        protected ToolStripControlHost treeViewHost;
        protected ToolStripDropDown dropDown;

        /// <summary>
        /// Tracks whether the popup is open so that a click can toggle it. ShowDropDown,
        /// HideDropDown and OnDropDownClosed write it.
        /// </summary>
        protected bool dropDownOpen = false;

        /// <summary>
        /// Holds the last committed single-mode node and is written only by
        /// WhenTreeNodeChanged(TreeNode). It can differ from treeView.SelectedNode until the popup
        /// closes.
        /// </summary>
        protected TreeNode selectedNode;
        /// <summary>
        /// Holds pending data set through SelectedNodeData. It is matched against the children of
        /// nodes expanded later and cleared once found.
        /// </summary>
        protected T toBeSelected = null;
        protected List<T> toBeSelecteds = null;

        /// <summary>
        /// 下拉框的高度
        /// </summary>
        public int DropDownHeight { get; set; } = 200;
        /// <summary>
        /// 下拉框的宽度
        /// </summary>
        public int DropDownWidth { get; set; } = 100;

        /// <summary>
        /// Throws ArgumentNullException for a null tree; otherwise the tree is wired up using the
        /// default OwnerDrawText mode from the field initializer.
        /// </summary>
        public VpComboTreeView(TreeView internalTreeView)
        {
            if (internalTreeView == null)
                throw new ArgumentNullException("初始化TreeView");

            InitializeControls(internalTreeView);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="internalTreeView">TreView</param>
        /// <param name="treeViewDrawMode">设置DrawMode的值为TreeViewDrawMode.OwnerDrawText会覆盖选择框文字</param>
        public VpComboTreeView(TreeView internalTreeView, TreeViewDrawMode treeViewDrawMode)
        {
            if (internalTreeView == null)
                throw new ArgumentNullException("初始化TreeView");

            // Assigned before InitializeControls because the mode is copied onto the tree only
            // there. Changing TreeViewDrawMode afterwards does not reach the tree.
            this.TreeViewDrawMode = treeViewDrawMode;
            InitializeControls(internalTreeView);
        }

        public event TreeNodeChangedEventHandler TreeNodeChanged;
        public event TreeNodesChangedEventHandler TreeNodesChanged;

        private TreeViewDrawMode _TreeViewDrawMode = TreeViewDrawMode.OwnerDrawText;
        /// <summary>
        /// 默认为TreeViewDrawMode.OwnerDrawText 会覆盖选择框文字
        /// 如果为TreeViewDrawMode.Normal 则不可以显示复选框颜色
        /// </summary>
        public TreeViewDrawMode TreeViewDrawMode
        {
            get { return _TreeViewDrawMode; }
            set { _TreeViewDrawMode = value; }
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="internalTreeView"></param>
        protected virtual void InitializeControls(TreeView internalTreeView)
        {
            //关联树控件
            treeView = internalTreeView;
            //无边框
            treeView.BorderStyle = BorderStyle.FixedSingle;
            //设置TreeView属性
            treeView.DrawMode = _TreeViewDrawMode;
            treeView.Margin = new Padding(0);
            treeView.Padding = new Padding(0);
            treeView.AfterExpand += new TreeViewEventHandler(this.WhenAfterExpand);
            // Two AfterCheck handlers are attached, and they run in subscription order.
            // WhenAfterCheck cascades the ticks first, then TreeView_AfterCheck forwards user
            // changes to AfterCheckNode.
            treeView.AfterCheck += new TreeViewEventHandler(WhenAfterCheck);
            // DrawNode fires only when the tree's DrawMode is an owner-draw mode, so with Normal
            // the custom checkbox painting is skipped.
            treeView.DrawNode += new DrawTreeNodeEventHandler(TreeView_DrawNode);
            // Both Before handlers cancel the action on gray nodes, which is how SetNodeEnabled
            // locks a node.
            treeView.BeforeCheck += new TreeViewCancelEventHandler(TreeView_BeforeCheck);
            treeView.BeforeSelect += new TreeViewCancelEventHandler(TreeView_BeforeSelect);
            //选择复选框的事件
            treeView.AfterCheck += new TreeViewEventHandler(TreeView_AfterCheck);
            //显示所有节点
            treeView.ExpandAll();

            // Wraps the tree as a tool strip item so the drop-down can show it. AutoSize is off so
            // that the explicit sizes set in ShowDropDown hold.
            treeViewHost = new ToolStripControlHost(treeView);
            treeViewHost.Margin = new Padding(0);
            treeViewHost.Padding = new Padding(0);
            treeViewHost.AutoSize = false;

            dropDown = new ToolStripDropDown();
            dropDown.Margin = new Padding(0);
            dropDown.Padding = new Padding(0);
            dropDown.AutoSize = false;
            dropDown.DropShadowEnabled = true;
            dropDown.Items.Add(treeViewHost);//用树控件填充下拉框
            // Every close of the popup, whatever its reason, runs OnDropDownClosed, and that is
            // where the selection is committed.
            dropDown.Closed += new ToolStripDropDownClosedEventHandler(this.OnDropDownClosed);


            // Seeded from the combo's width at construction; WhenComboboxSizeChanged keeps it
            // equal to the width on every resize.
            DropDownWidth = this.Width;
            //设置combobox控件下拉框固定
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SizeChanged += WhenComboboxSizeChanged;
            //通过此枚举完成绘制ComboBox选择项文字的格式
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.DrawItem += VpComboTreeView_DrawItem; ;
        }

        /// <summary>
        /// In checkbox mode the text is the ticked leaves joined by commas, e.g. leaves "A" and
        /// "B" give "A,B". In single mode the picked item's text is drawn.
        /// </summary>
        private void VpComboTreeView_DrawItem(object sender, DrawItemEventArgs e)
        {
            //CombBox文字填充
            if (treeView.CheckBoxes)
            {
                var rec = e.Bounds;
                // Bisque is painted first and then covered with white unless the item has focus,
                // so only the focused box shows bisque.
                e.Graphics.FillRectangle(Brushes.Bisque, e.Bounds);
                if ((e.State & DrawItemState.Focus) == 0)//focus不能被重填充
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                using (Pen p = new Pen(SystemColors.GrayText))
                {
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    {
                        // SelectedNodes walks the whole tree on every paint. When no leaf is
                        // ticked, nothing visible is drawn.
                        if (this.SelectedNodes.Count == 0)
                        {
                            e.Graphics.DrawString("", this.Font, brush, rec);
                            return;
                        }
                        //选择框赋值:是否过滤父类
                        string text = "";
                        // Parents never appear in the joined text because SelectedNodes holds
                        // leaves only.
                        foreach (var item in SelectedNodes)
                        {
                            text += item.Text;
                            text += ",";
                        }
                        e.Graphics.DrawString(text.TrimEnd(','), this.Font, brush, rec);
                    }
                }
            }
            else if (e.Index >= 0)
            {
                // In single mode an index of -1 (no item) draws nothing. Otherwise GetItemText
                // applies DisplayMember to the T item.
                e.DrawBackground();
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    e.Graphics.DrawString(this.GetItemText(this.Items[e.Index]), this.Font, brush, e.Bounds);
                }
            }
        }

        /// <summary>
        /// Gray text color is the disabled marker set by SetNodeEnabled, and selecting such a node
        /// is cancelled.
        /// </summary>
        private void TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node == null)
                return;
            if (e.Node.ForeColor == Color.Gray)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Cancels ticking a gray node, whether the change comes from a click or from code setting
        /// Checked.
        /// </summary>
        private void TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node == null)
                return;
            if (e.Node.ForeColor == Color.Gray)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 定义搜索复选框委托(用于过滤复选框为不可用状态)
        /// </summary>
        public delegate void DelegateAfterCheckNode(object sender, TreeViewEventArgs e);
        /// <summary>
        /// 搜索复选框的事件
        /// </summary>
        public event DelegateAfterCheckNode AfterCheckNode
        {
            // Only one handler is stored: an add while a handler is already attached is ignored.
            // Removing that handler lets another one be added.
            add
            {
                if (_AfterCheckNode == null)
                {

                    _AfterCheckNode += value;
                }
            }
            remove { _AfterCheckNode -= value; }
        }

        /// <summary>
        /// 用于控制复选框的勾选以及复选框内部文字内容
        /// </summary>
        /// <param name="state">复选框内部文字是否可编辑</param>
        /// <param name="node">复选框所属(即为父节点或者子节点)</param>
        public void SetNodeEnabled(bool state, TreeNode node)
        {
            // ForeColor is reset first so that BeforeCheck does not cancel the Checked change on a
            // node that is already gray. With state false the node ends unticked and gray, so
            // later selection and ticking of it are cancelled.
            if (node != null)
            {
                node.ForeColor = SystemColors.Control;
                node.Checked = state;
                if (!state)
                {
                    node.ForeColor = Color.Gray;
                    return;
                }
            }
        }
        /// <summary>
        /// 定义搜索复选框委托(用于过滤复选框为不可用状态)
        /// </summary>
        private DelegateAfterCheckNode _AfterCheckNode;

        /// <summary>
        /// 选择复选框的事件(用于过滤复选框为不可用状态)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Ticks set by code, such as the cascade in WhenAfterCheck, arrive with Action Unknown
            // and are not forwarded. Only changes made by the user reach AfterCheckNode.
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            _AfterCheckNode?.Invoke(sender, e);
        }
        /// <summary>
        /// 绘制列表：绘制复选框外观(用于过滤复选框为不可用状态)
        /// </summary>

        public virtual void TreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            this.DoubleBuffered = true;
            TreeView tv = sender as TreeView;
            // The box is drawn 12 pixels left of and 3 pixels below the top-left corner of the
            // text bounds. For example, bounds at (40, 18) put the box at (28, 21).
            checkBoxLocation = e.Bounds.Location;
            checkBoxLocation.X = checkBoxLocation.X - 12;
            checkBoxLocation.Y = checkBoxLocation.Y + 3;

            // Text is black by default. A gray node, or a node whose direct parent is gray, gets a
            // disabled unchecked box and gray text.
            brush = Brushes.Black;
            if (e.Node.ForeColor == Color.Gray)
            {
                CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                brush = Brushes.Gray;
            }
            if (e.Node.Parent != null)
            {
                if (e.Node.Parent.ForeColor == Color.Gray)
                {
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                    brush = Brushes.Gray;
                }
            }
            //绘制子节点的复选框
            if (e.Node.Nodes.Count > 0)
            {
                // A parent's box reflects its direct children, each judged by its first leaf: none
                // ticked draws unchecked, some draws mixed, and all draws checked. For example, 1
                // of 3 gives mixed. Leaves get no box from this branch.
                checkedChildCount = 0;
                foreach (TreeNode node in e.Node.Nodes)
                {
                    if (this.FindNode(node).Checked)
                    {
                        checkedChildCount++;
                    }
                }
                if (checkedChildCount > 0)
                {
                    if (checkedChildCount < e.Node.Nodes.Count)
                    {
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal);
                    }
                    else if (checkedChildCount == e.Node.Nodes.Count)
                    {
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
                    }
                }
                else
                {
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxLocation, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                }
            }
            //绘制展示文字
            if (e.Bounds.Location.X > 0)
            {
                // Text is drawn 5 pixels right of and 3 pixels below the bounds, and only when the
                // bounds start right of x 0.
                e.Graphics.DrawString(e.Node.Text, tv.Font, brush, e.Bounds.Left + 5, e.Bounds.Top + 3);
            }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
        }
        //是否已经选择的数据下拉菜单
        public virtual List<TreeNode> ResultSelectedNodes
        {
            get
            {
                // Looks only at top-level nodes. Each one adds its first leaf if that leaf is
                // ticked, so other ticked leaves under the same root are not listed.
                List<TreeNode> list = new List<TreeNode>();
                foreach (TreeNode item in treeView.Nodes)
                {
                    var node = FindNode(item);
                    if (node.Checked)
                    {
                        list.Add(node);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// 获取或设置选择框类型
        /// </summary>
        /// <returns>选择框类型</returns>
        public new ComboBoxStyle DropDownStyle
        {
            get { return base.DropDownStyle; }
            // Any assigned value is ignored and the style stays DropDownList. A reference typed as
            // ComboBox still reaches the base setter.
            set
            {
                //不允许修改下拉框类型
                base.DropDownStyle = ComboBoxStyle.DropDownList;
            }

        }

        /// <summary>
        /// 获取或设置当前选中的节点
        /// </summary>
        /// <returns>当前选中的节点</returns>
        public virtual TreeNode SelectedNode
        {
            get { return selectedNode; }
            // Writes only the tree's selection. The selectedNode field that the getter returns
            // changes only when the popup closes.
            private set { treeView.SelectedNode = value; }
        }

        /// <summary>
        /// 获取或设置选中的数据
        /// </summary>
        /// <returns>选中的数据</returns>
        public virtual T SelectedNodeData
        {
            get
            {
                // Items are the T values that UpdateComboBox put there, so the cast holds. With no
                // selected item this returns null.
                return (T)base.SelectedItem;
            }
            set
            {
                // UpdateComboBox shows the value at once. Selecting the matching node waits for a
                // later expand in WhenAfterExpand.
                toBeSelected = value;
                UpdateComboBox(value);
            }
        }

        /// <summary>
        /// 获取或设置选中的数据
        /// </summary>
        /// <returns>选中的数据</returns>
        public virtual List<T> SelectedNodeDatas
        {
            get
            {
                // Walks every root depth first and collects the data of ticked leaves only; a
                // ticked parent adds nothing itself.
                List<T> list = new List<T>();
                foreach (TreeNode item in treeView.Nodes)
                {
                    GetSelectedData(item, ref list);
                }
                return list;
            }
            set
            {
                // Shows the values in the combo and ticks the matching nodes. UpdateTreeView then
                // commits every ticked leaf.
                toBeSelecteds = value;
                UpdateComboBox(value);
                UpdateTreeView(value);
            }
        }
        /// <summary>
        /// 更新树的选择的节点
        /// </summary>
        /// <param name="value">选中的节点数据</param>
        private void UpdateTreeView(List<T> value)
        {
            // Only adds ticks: nodes already ticked but absent from value stay ticked. A null list
            // ticks nothing but still commits the leaves currently ticked.
            if (value != null)
            {
                foreach (var item in value)
                {
                    // FindNode searches the whole tree for the first node whose data Identical
                    // reports equal. The tick is set by code, so WhenAfterCheck does not cascade
                    // it to that node's children.
                    var node = FindNode(treeView.Nodes, item);
                    if (node != null)
                    {
                        node.Checked = true;
                    }
                }
            }
            WhenTreeNodeChanged(SelectedNodes);
        }

        /// <summary>
        /// 获取或设置选中的数据
        /// </summary>
        /// <returns>选中的数据</returns>
        protected new int SelectedIndex
        {
            // Hidden as protected so that users of this type go through SelectedNodeData. A
            // reference typed as ComboBox still reaches the base member.
            get { return base.SelectedIndex; }
            set { base.SelectedIndex = value; }
        }
        /// <summary>
        /// 获取或设置选中的数据
        /// </summary>
        /// <returns>选中的数据</returns>
        protected new object SelectedItem
        {
            // Hidden for the same reason as SelectedIndex, since the items are T values managed by
            // UpdateComboBox.
            get { return base.SelectedItem; }
            set { base.SelectedItem = value; }
        }
        /// <summary>
        /// 获取树对象
        /// </summary>
        /// <returns>树对象</returns>
        public virtual TreeView TreeView
        {
            get { return treeView; }
        }

        /// <summary>
        /// 获取节点集合对象
        /// </summary>
        /// <returns>节点集合对象</returns>
        public virtual TreeNodeCollection Nodes
        {
            get { return treeView.Nodes; }
        }

        /// <summary>
        /// 显示下拉树
        /// </summary>
        protected virtual void ShowDropDown()
        {

            // Popup and hosted tree both take the combo's current width and DropDownHeight, and
            // the font is copied each time the popup opens.
            dropDown.Width = this.Width;
            dropDown.Height = DropDownHeight;

            treeViewHost.Width = this.Width;
            treeViewHost.Height = DropDownHeight;

            treeView.Font = this.Font;
            dropDown.Focus();
            dropDownOpen = true;
            // Shown at y = Height in the combo's coordinates, which places it just under the
            // combo.
            dropDown.Show(this, 0, this.Height);
        }


        /// <summary>
        /// 关闭下拉树
        /// </summary>
        protected virtual void HideDropDown()
        {
            // Hide raises Closed, so OnDropDownClosed commits first. The flag is then cleared no
            // matter what that handler set.
            dropDown.Hide();
            dropDownOpen = false;
        }

        /// <summary>
        /// 切换显示状态
        /// </summary>
        protected virtual void ToggleDropDown()
        {
            if (dropDownOpen) { this.HideDropDown(); }
            else { this.ShowDropDown(); }
        }

        /// <summary>
        /// 捕获window消息
        /// </summary>
        /// <param name="m">window消息</param>
        protected override void WndProc(ref Message m)
        {
            // Both clicks are consumed here and never reach the base combo, so its native list
            // never opens from the mouse. Focus is taken first if the control lacks it.
            if (WM_LBUTTONDOWN == m.Msg || WM_LBUTTONDBLCLK == m.Msg)
            {
                if (!this.Focused)
                {
                    this.Focus();
                }
                this.ToggleDropDown();
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 释放控件资源
        /// </summary>
        /// <param name="disposing">为true则释放托管对象和非托管对象，为false则释放非托管对象</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set to null so that a second Dispose call skips it.
                if (dropDown != null)
                {
                    dropDown.Dispose();
                    dropDown = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 选择节点改变的事件处理
        /// </summary>
        /// <param name="newValues">被选中的节点</param>
        protected virtual void WhenTreeNodeChanged(List<TreeNode> newValues)
        {
            // A change is judged by the set of ticked nodes: the same nodes again raise nothing and
            // commit nothing.
            if (this.selectedNodes == null && newValues == null)
            {
                return;
            }
            if (this.selectedNodes != null && newValues != null)
            {
                // The same count with no new node outside the old list counts as the same set; for
                // example, old [A, B] and new [B, A]. Nodes are matched by TreeNode's default
                // equality.
                if (this.selectedNodes.Count == newValues.Count && !newValues.Except(this.selectedNodes).Any())
                {
                    return;
                }
            }
            if (TreeNodesChanged != null)
            {
                // A handler's exception is caught and dropped, so the new list is still stored and
                // shown.
                try
                {
                    TreeNodesChanged(this, new TreeNodesChangedEventArgs(selectedNodes, newValues));
                }
                catch (Exception)
                {

                }

            }
            // Must be stored before UpdateTreeView. That call re-enters this method with the same
            // nodes and stops at the check above; storing later would recurse without end.
            this.selectedNodes = newValues;
            UpdateTreeView(GetTreeNodeDatas(newValues));
            UpdateComboBox(GetTreeNodeDatas(newValues));
        }

        /// <summary>
        /// 选择节点改变的事件处理
        /// </summary>
        /// <param name="newValue">被选中的节点</param>
        protected virtual void WhenTreeNodeChanged(TreeNode newValue)
        {
            if (this.selectedNode == null && newValue == null)
            {
                return;
            }
            if (this.selectedNode != null && newValue != null)
            {
                // An equal hash code is taken to mean the same node, and then nothing is raised or
                // stored.
                if (this.selectedNode.GetHashCode() == newValue.GetHashCode()) return;
            }
            if (TreeNodeChanged != null)
            {
                // A handler's exception is caught and dropped, so selectedNode and the combo are
                // still updated.
                try
                {
                    TreeNodeChanged(this, new TreeNodeChangedEventArgs(this.selectedNode, newValue));
                }
                catch (Exception)
                {

                }

            }
            this.selectedNode = newValue;
            // The combo then holds this node's data as its only item, already selected.
            this.UpdateComboBox(GetTreeNodeData(newValue));
        }

        /// <summary>
        /// 获取选中的节点
        /// </summary>
        /// <returns>选中的节点</returns>
        public virtual List<TreeNode> SelectedNodes
        {
            get
            {
                // Collects ticked leaves from every root in depth-first order; a ticked parent
                // adds nothing itself.
                List<TreeNode> nodes = new List<TreeNode>();
                foreach (TreeNode node in treeView.Nodes)
                {
                    GetSelectedChildNode(node, ref nodes);
                }
                return nodes;
            }
        }

        /// <summary>
        /// 下拉树关闭的事件处理
        /// </summary>
        /// <param name="sender">事件源对象</param>
        /// <param name="e">事件参数</param>
        protected virtual void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Stays open only when a click on the combo itself closed the popup; that click's
            // toggle then just clears the flag.
            dropDownOpen = e.CloseReason == ToolStripDropDownCloseReason.AppClicked && ClientRectangle.Contains(PointToClient(MousePosition));
            // Checkbox mode commits every ticked leaf. Otherwise it commits the tree's selected
            // node, which may be null.
            if (treeView.CheckBoxes)
            {
                //选择和获取到所有被选中的子节点
                WhenTreeNodeChanged(this.SelectedNodes);
            }
            else
            {
                WhenTreeNodeChanged(treeView.SelectedNode);
            }
        }
        //选择的父节点，获取父节点下面的数据被选中的节点

        private void GetSelectedData(TreeNode treeNode, ref List<T> nodes)
        {
            // Adds a root that is itself a ticked leaf. Inner leaves are added by the loop and
            // non-leaf children are recursed into, so no leaf is added twice.
            if (treeNode.Nodes.Count == 0 && treeNode.Checked)
            {
                nodes.Add(GetTreeNodeData(treeNode));
            }
            foreach (TreeNode item in treeNode.Nodes)
            {
                if (item.Nodes.Count > 0)
                {
                    GetSelectedData(item, ref nodes);
                }
                else if (item.Checked)
                {
                    nodes.Add(GetTreeNodeData(item));
                }
            }
        }
        //获取选择的节点
        private void GetSelectedChildNode(TreeNode treeNode, ref List<TreeNode> nodes)
        {
            // Follows the same walk as GetSelectedData but keeps the nodes instead of their data.
            if (treeNode.Nodes.Count == 0 && treeNode.Checked)
            {
                nodes.Add(treeNode);
            }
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
        /// 修改ComboBox中的值
        /// </summary>
        /// <param name="datas"></param>
        protected virtual void UpdateComboBox(List<T> datas)
        {
            this.DisplayMember = base.DisplayMember;
            // Null clears all items. Otherwise the list itself becomes the data source, so the
            // items are the T values.
            if (datas == null)
            {
                this.DataSource = null;
                return;
            }
            this.DataSource = datas;
        }
        /// <summary>
        /// 修改ComboBox中的值
        /// </summary>
        /// <param name="data"></param>
        protected virtual void UpdateComboBox(T data)
        {
            this.DisplayMember = base.DisplayMember;
            if (data == null)
            {
                this.DataSource = null;
                return;
            }
            // Uses a one-item list selected at index 0, so SelectedNodeData returns this value.
            this.DataSource = new List<T> { data };
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// 选择节点的事件处理
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">事件参数</param>
        protected virtual void WhenAfterCheck(object sender, TreeViewEventArgs e)
        {
            // Ticks set by code, including the ones made below, come back with Action Unknown and
            // stop here, so the cascade does not re-enter.
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            // Pushes the new state to every descendant.
            this.CheckAllChildNodes(e.Node, e.Node.Checked);
            bool nodeChecked = true;
            if (e.Node.Parent != null)
            {
                // The parent ends ticked only if all of its children are ticked; for example,
                // ticked, unticked, ticked leaves it unticked. The grandparent is not updated,
                // because the parent's tick is set by code.
                for (int i = 0; i < e.Node.Parent.Nodes.Count; i++)
                {
                    if (!e.Node.Parent.Nodes[i].Checked)
                    {
                        nodeChecked = false;
                    }
                    e.Node.Parent.Checked = nodeChecked;
                }

            }

        }

        /// <summary>
        /// 选中节点事件处理
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="nodeChecked"></param>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// 展开节点后的事件处理
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">事件参数</param>
        protected virtual void WhenAfterExpand(object sender, TreeViewEventArgs e)
        {
            //完全选择中的节点
            if (toBeSelected != null && SelectChildNode(e.Node.Nodes, toBeSelected))
            {
                // Cleared only after a match, so the value stays pending through expands that do
                // not contain it. Only the expanded node's direct children are checked.
                toBeSelected = null;
            }
        }

        /// <summary>
        /// 文字框大小改变后的事件处理
        /// </summary>
        /// <param name="sender">事件发出者</param>
        /// <param name="e">事件参数</param>
        protected virtual void WhenComboboxSizeChanged(object sender, EventArgs e)
        {
            DropDownWidth = this.Width;
        }

        /// <summary>
        /// 选择处于展开状态的子节点
        /// </summary>
        /// <param name="nodes">子节点集合</param>
        /// <param name="data">需要选择的值</param>
        /// <returns>是否找到并完成选择</returns>
        public virtual bool SelectChildNode(TreeNodeCollection nodes, T data)
        {
            // Selects the first direct child whose data matches, expands that child's ancestors
            // and returns true; returns false when no child matches.
            TreeNode child = FindChildNode(nodes, data);
            if (child != null)
            {
                DoSelectTreeNode(child);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 执行选择节点操作
        /// </summary>
        /// <param name="node"></param>
        protected virtual void DoSelectTreeNode(TreeNode node)
        {
            // Goes through the private setter, so only the tree's selection changes; the committed
            // selectedNode waits for the popup to close.
            SelectedNode = node;
            this.ExpandTreeNode(node.Parent);
        }

        /// <summary>
        /// 根据数据查找节点树
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual TreeNode FindChildNode(TreeNodeCollection nodes, T data)
        {
            // Searches only the given collection, not grandchildren. FindNode(TreeNodeCollection,
            // T) searches deeper.
            foreach (TreeNode node in nodes)
            {
                T nodeData = this.GetTreeNodeData(node);
                if (this.Identical(nodeData, data)) { return node; }
            }
            return null;
        }
        /// <summary>
        /// 通过key查找treeView中的节点
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TreeNode FindNode(string key)
        {
            // Find matches node Name against key across all levels and returns the first match in
            // search order, or null.
            TreeNode[] items = treeView.Nodes.Find(key, true);
            if (items != null && items.Length > 0)
            {
                return items[0];
            }
            return null;
        }
        //通过节点查找该节点的第一个叶子节点
        public virtual TreeNode FindNode(TreeNode node)
        {
            // Descends through first children only and returns the first leaf. For example, a node
            // with children [X with [x1, x2], Y] gives x1, and a leaf gives itself.
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (TreeNode item in node.Nodes)
                {
                    return FindNode(item);
                }
            }
            else
            {

                return node;
            }
            return null;
        }
        /// <summary>
        /// 根据数据查找节点树
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual TreeNode FindNode(TreeNodeCollection nodes, T data)
        {
            // Pre-order: each node is tested before its children, so a matching parent wins over a
            // matching descendant.
            foreach (TreeNode node in nodes)
            {
                T nodeData = this.GetTreeNodeData(node);
                if (this.Identical(nodeData, data)) { return node; }
                if (node.Nodes.Count > 0)
                {
                    TreeNode child = FindNode(node.Nodes, data);
                    if (child != null)
                    {
                        return child;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 选中符合条件的节点后，把相关联的节点全部展开
        /// </summary>
        /// <param name="node"></param>
        public virtual void ExpandTreeNode(TreeNode node)
        {
            // Expands the node and every ancestor up to the root; a null node stops the walk.
            if (node is null)
            {
                return;
            }
            node.Expand();
            this.ExpandTreeNode(node.Parent);
        }

        /// <summary>
        /// 比较节点的值是否相同
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected abstract bool Identical(T x, T y);


        /// <summary>
        /// 隐藏多选框(改成复选框没有问题)
        /// </summary>
        /// <param name="node"></param>
        public abstract void HideCheckBox(TreeNode node);

        /// <summary>
        /// 获取节点对象中的自定义数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        abstract public T GetTreeNodeData(TreeNode node);

        /// <summary>
        /// 获取节点对象中的自定义数据
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public abstract List<T> GetTreeNodeDatas(List<TreeNode> nodes);
        /// <summary>
        /// Scratch state for TreeView_DrawNode, overwritten for each node painted, together with
        /// checkBoxLocation and checkedChildCount.
        /// </summary>
        private Brush brush;

        private Point checkBoxLocation;

        private int checkedChildCount;

        /// <summary>
        /// Last committed list of ticked leaves. It is null until the first commit and is compared
        /// against each new list in WhenTreeNodeChanged.
        /// </summary>
        private List<TreeNode> selectedNodes;

    }

    #endregion
}
