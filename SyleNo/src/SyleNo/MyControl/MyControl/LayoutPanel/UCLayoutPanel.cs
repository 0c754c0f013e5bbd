/*
 * Arranges child controls, including Forms hosted as non-top-level children, in horizontal rows of
 * equal height. Children are kept in ctsPairs by row number, and within a row their Index fixes
 * the left-to-right order. The list constructor, AddControl and InsertControl each register a
 * child there, add it to Controls and then call UpdateLayout, which rebuilds every row from
 * scratch. Widths in a row are shared out in proportion to each child's stored original area over
 * its current height, so the row fills the panel width. Resizes trigger a layout only once the
 * window handle exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl.LayoutPanel
{
    public class UCLayoutPanel : Panel
    {
        private System.ComponentModel.IContainer components;
        private List<ChildControl> _childControls = new List<ChildControl>();
        /// <summary>
        /// Maps a row number to the children in that row. UpdateLayout visits only keys present
        /// here, so an unused row number simply leaves an empty band.
        /// </summary>
        private Dictionary<int, List<ChildControl>> ctsPairs = new Dictionary<int, List<ChildControl>>();

        /// <summary>
        /// Stays true until CreateHandle runs, so size changes made before the window exists do not
        /// lay out the children.
        /// </summary>
        private bool isFirset = true;
        /// <summary>
        /// Number of equal-height bands. Every layout path divides Height by it, so it must not be
        /// zero. Example: Height 400 and Row 2 give 200-pixel rows at y 0 and 200.
        /// </summary>
        public int Row { get; set; } = 2;
        public UCLayoutPanel()
        {
        }
        /// <summary>
        /// Keeps each entry's RowIndex, Index and OriginSize exactly as supplied. Entries are added
        /// to Controls grouped by row, then in Index order.
        /// </summary>
        public UCLayoutPanel(List<ChildControl> childControls)
        {
            try
            {
                SuspendLayout();
                var groups = from g in childControls
                             group g by g.RowIndex into o
                             orderby o.Key
                             select o;
                foreach (var g in groups)
                {
                    var orderedChildren = from s in g
                                          orderby s.Index
                                          select s;
                    foreach (var child in orderedChildren)
                    {
                        Form form = child.CtEntity as Form;
                        // A Form must stop being top-level before it can be added to another
                        // control's Controls collection, and it is made visible so it shows once
                        // hosted.
                        if (form != null)
                        {
                            form.TopMost = true;
                            form.ShowInTaskbar = false;
                            form.TopLevel = false;
                            form.Visible = true;
                        }
                        // UpdateLayout divides by the child's current height, so it is set to the
                        // row height before layout.
                        child.CtEntity.Height = Height / Row;
                        this.Controls.Add(child.CtEntity);
                        if (this.ctsPairs.ContainsKey(g.Key))
                        {
                            if (ctsPairs[g.Key] == null)
                            {
                                ctsPairs[g.Key] = new List<ChildControl>();
                            }
                            ctsPairs[g.Key].Add(child);
                        }
                        else
                        {
                            List<ChildControl> lc = new List<ChildControl>();
                            lc.Add(child);
                            ctsPairs.Add(g.Key, lc);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when adding a child throws, so children registered before the failure
                // are still placed.
                UpdateLayout();
                ResumeLayout(false);
            }
        }
        /// <summary>
        /// 控件
        /// </summary>
        /// <param name="ct"></param>
        /// <param name="rowIndex"></param>
        public void AddControl(Control ct, int rowIndex)
        {
            try
            {
                // OriginSize is taken before the height is changed below, so the width weight
                // reflects the control's size when it was added.
                ChildControl cct = new ChildControl();
                cct.RowIndex = rowIndex;
                cct.OriginSize = ct.Size;
                cct.CtEntity = ct;

                if (this.ctsPairs.ContainsKey(rowIndex))
                {
                    // The new child goes after the existing ones: a row holding Index 0 and 1
                    // gives it Index 2.
                    cct.Index = this.ctsPairs[rowIndex].Count;
                    if (this.ctsPairs[rowIndex] == null)
                    {
                        ctsPairs[rowIndex] = new List<ChildControl>();
                    }
                    ctsPairs[rowIndex].Add(cct);
                }
                else
                {
                    cct.Index = 0;
                    List<ChildControl> lc = new List<ChildControl>();
                    lc.Add(cct);
                    ctsPairs.Add(rowIndex, lc);
                }
                Form frm = ct as Form;
                if (frm != null)
                {
                    frm.TopMost = true;
                    frm.ShowInTaskbar = false;
                    frm.TopLevel = false;
                    frm.Visible = true;
                   
                }
                ct.Height = Height / Row;
                Controls.Add(ct);
            }
            catch
            {
            }
            finally
            {
                UpdateLayout();
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// 插入控件
        /// </summary>
        /// <param name="ct"></param>
        /// <param name="rowIndex"></param>
        /// <param name="index"></param>
        public void InsertControl(Control ct, int rowIndex, int index)
        {
            try
            {
                // The index argument is 1-based: the stored Index is index - 1.
                ChildControl cct = new ChildControl();
                cct.RowIndex = rowIndex;
                cct.OriginSize = ct.Size;
                cct.CtEntity = ct;
                if (this.ctsPairs.ContainsKey(rowIndex))
                {
                    cct.Index = index - 1;
                    if (this.ctsPairs[rowIndex] == null)
                    {
                        ctsPairs[rowIndex] = new List<ChildControl>();
                    }
                    // Children at or after that slot move one place right. Example: a row with
                    // Index 0, 1, 2 and index 2 gives the new child Index 1, while the old 1 and 2
                    // become 2 and 3.
                    ctsPairs[rowIndex].ForEach(f =>
                    {
                        if (f.Index >= index - 1)
                        {
                            f.Index++;
                        }
                    });
                    ctsPairs[rowIndex].Add(cct);
                }
                else
                {
                    // For a new row the position argument is not used and the child takes Index 0.
                    cct.Index = 0;
                    List<ChildControl> lc = new List<ChildControl>();
                    lc.Add(cct);
                    ctsPairs.Add(rowIndex, lc);
                }
                var form = ct as Form;
                if (form != null)
                {
                    form.TopMost = true;
                    form.ShowInTaskbar = false;
                    form.TopLevel = false;
                    form.Visible = true;
                    // Removing first keeps a single handler attached if the same form is inserted
                    // again.
                    form.FormClosed -= Frm_FormClosed;
                    form.FormClosed += Frm_FormClosed;
                }
                ct.Height = Height / Row;
                Controls.Add(ct);
            }
            catch
            {
            }
            finally
            {
                UpdateLayout();
                ResumeLayout(false);
            }
        }

        private void Frm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        public void RemoveControl(ChildControl ct)
        {

        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Once the handle exists, each resize rebuilds all rows, so the bands follow the new
            // height and each row stretches to the new width.
            if (!isFirset)
            {
                SuspendLayout();
                UpdateLayout();
                ResumeLayout(false);
            }
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            isFirset = false;
        }

        /// <summary>
        /// Each row's top is Height / Row * key, so a key of Row or more lands below the visible
        /// area. The weight is OriginSize.Width * OriginSize.Height / current height (at least 1),
        /// using integer division. Example: panel 600x400, Row 2, children originally 300x100 and
        /// 100x200, both now 200 tall. Weights are 150 and 100, so the widths are 360 and 240,
        /// placed at x 0 and 360. Truncating to int can leave a few pixels at the right.
        /// </summary>
        public void UpdateLayout()
        {
            Point loc = Point.Empty;
            var list = from o in ctsPairs
                       orderby o.Key
                       select o;
            foreach (var pair in list)
            {
                loc = new Point(0, this.Height / Row * pair.Key);
                // The total is taken before any child's height is reset in the loop below, so it
                // matches the per-child weights computed there.
                int sum = (from s in pair.Value
                           select s.OriginSize.Width * s.OriginSize.Height / Math.Max(1, s.CtEntity.Height)).Sum();
                var ctorder = from ctp in pair.Value
                              orderby ctp.Index
                              select ctp;
                foreach (var child in ctorder)
                {
                    // The weight is read before the next statement resets the height, and it is
                    // cast to double so its share of sum is not truncated to zero.
                    child.CtEntity.Width = (int)((
                        double)(child.OriginSize.Width * child.OriginSize.Height / Math.Max(1, child.CtEntity.Height))
                        / sum * this.Width);

                    child.CtEntity.Height = this.Height / Row;
                    child.CtEntity.Location = loc;
                    // Each child starts where the previous one ended, so the row is packed left to
                    // right with no gaps.
                    loc = new Point(loc.X + child.CtEntity.Width, loc.Y);

                }

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
    public class ChildControl
    {
        public int RowIndex { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Size captured when the child was added. UpdateLayout weighs by this area, not by the
        /// control's current width.
        /// </summary>
        public Size OriginSize { get; set; }
        public Control CtEntity { get; set; }
    }
}
