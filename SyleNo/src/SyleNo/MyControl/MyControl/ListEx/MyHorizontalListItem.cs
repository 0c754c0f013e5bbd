/*
 * A tab-style list item that shows a title, an underline strip and a delete picture button, bound
 * to one IBaseDal record whose Value becomes the title and sets the item's width. A mouse press on
 * the item, its label or the underline raises SelectedItemEvent. The item never selects itself, so
 * the owner calls SetSelect to change its look. Selection brightens the text, shows the underline,
 * shows the delete button when IsDelete allows it and, with IsBord, draws an open outline in
 * OnPaint. Clicking the delete button raises DeleteItemEvent, which BeforeDeleteEvent can veto.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyleNo.Common.Common.DelegateEx;
using SyleNo.Common.InterfaceDal;
using SyleNo.MyControl.Common.Helper.ControlHelper;
using SyleNo.MyControl.MyControl.Split;
using SyleNo.MyControl.Properties;

namespace SyleNo.MyControl.MyControl.ListEx
{
    [ToolboxItem(false)]
    public partial class MyHorizontalListItem : UserControl
    {
        #region 字段
        private bool isBord = true;
        private bool isDelete = true;
        /// <summary>
        /// Used as the underline colour through SetColor. It starts as the skin's font colour.
        /// </summary>
        private Color fillColor = SkinManager.CurrentSkin.FontColor;
        private Font font = SkinManager.CurrentSkin.ThemeFont;
        /// <summary>
        /// Holds the skin colour unfaded until the FontColor setter stores a faded copy.
        /// </summary>
        private Color fontColor = SkinManager.CurrentSkin.FontColor;
        private Color borderColor = SkinManager.CurrentSkin.BorderColor;
        #endregion

        #region 属性

        /// <summary>
        /// 是否已经选择
        /// </summary>
        public bool IsSelect { get; private set; }
        /// <summary>
        /// 项目绑定数据
        /// </summary>
        public IBaseDal Data { get; set; }

        /// <summary>
        /// 选中色
        /// </summary>
        [Category("Properties")]
        [Description("选中颜色")]
        public Color FillColor
        {
            get { return fillColor; }
            set
            {
                if (!Object.Equals(fillColor, value))
                {
                    fillColor = value;
                    // Passes the new colour to the underline only. The label is not changed.
                    SetColor();
                    Invalidate(false);
                }
            }
        }
        /// <summary>
        /// 字体色
        /// </summary>
        [Category("Properties")]
        [Description("字体颜色")]
        public Color FontColor
        {
            get { return fontColor; }
            set
            {
                if (!Object.Equals(fontColor, value))
                {
                    // The stored colour gets alpha 100. SetSelect shows it faded on an unselected
                    // item and at full alpha on the selected one.
                    fontColor = Color.FromArgb(100, value);
                    // The label takes the full colour at once, whatever the selection, until the
                    // next SetSelect call.
                    lblTitle.ForeColor = value;
                    Invalidate(false);
                }
            }
        }
        /// <summary>
        /// 字体
        /// </summary>
        [Category("Properties")]
        [Description("字体")]

        public Font FontInfo
        {
            get { return font; }
            set
            {
                if (!Object.Equals(font, value))
                {
                    font = value;
                    lblTitle.Font = value;
                    Invalidate(false);
                }
            }
        }
        /// <summary>
        /// 边框
        /// </summary>
        [Category("Properties")]
        [Description("边框")]
        [DefaultValue(true)]
        public bool IsBord
        {
            get { return isBord; }
            set
            {
                if (!Object.Equals(isBord, value))
                {
                    isBord = value;
                    // Repaint so OnPaint adds or drops the outline drawn around a selected item.
                    Invalidate(false);
                }
            }
        }
        /// <summary>
        /// 删除按钮
        /// </summary>
        [System.ComponentModel.Category("Properties")]
        [System.ComponentModel.Description("删除按钮")]
        [DefaultValue(true)]
        public bool IsDelete
        {
            get { return isDelete; }
            set
            {
                if (!Object.Equals(isDelete, value))
                {
                    isDelete = value;
                    // This shows the button at once, even on an unselected item. While the value
                    // stays true, SetSelect then shows the button only on the selected item.
                    btnDel.Visible = value;
                }
            }
        }
        /// <summary>
        /// 选中边框色
        /// </summary>
        [Category("Properties")]
        [Description("边框色")]
        public Color BorderColor
        {
            get { return borderColor; }

            set
            {
                if (!Object.Equals(borderColor, value))
                {
                    borderColor = value;
                    Invalidate(false);
                }
            }
        }

        #endregion
        #region 事件
        public event BoolEventHandler BeforeDeleteEvent;
        public event EventHandler SelectedItemEvent;
        public event EventHandler DeleteItemEvent;


        #endregion

        #region 方法
        public MyHorizontalListItem()
        {
            InitializeComponent();
            this.BackColor = ExportsTheme.CurrentTheme.BaseColor;
            // Double-buffered user painting keeps the outline drawn in OnPaint from flickering.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer |
                       ControlStyles.SupportsTransparentBackColor |
                       ControlStyles.UserPaint |
                       ControlStyles.UseTextForAccessibility |
                       ControlStyles.AllPaintingInWmPaint |
                       ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            // A press on a child control does not raise the parent's MouseDown, so the label and
            // underline share the handler. The delete button is not wired, so a delete click does
            // not also select the item.
            this.MouseDown += Item_MouseDown;
            lblTitle.MouseDown += Item_MouseDown;
            mySplitLine_H1.MouseDown += Item_MouseDown;
            btnDel.Visible = IsDelete;
            SetColor();
        }

        public void InitData(IBaseDal dal)
        {
            Data = dal;
            Graphics g = lblTitle.CreateGraphics();
            int width = ControlHelper.GetStringWidth(Data.Value, g, this.lblTitle.Font);
            g.Dispose();
            // Width is the measured title width, at least 50, plus 60. Example: a title measuring
            // 30 gives 110, and one measuring 80 gives 140.
            if (width < 50)
                width = 50;
            this.Width = width + 60;
            this.lblTitle.Text = Data.Value;
            // A newly bound item starts unselected, which also applies the faded colour and the
            // bottom padding.
            SetSelect(false);
        }

        public bool ModifyTitle(string str)
        {
            // Returns true only when the width changed, so the caller knows to lay out again.
            // Unlike InitData, no 50-pixel floor applies: a title measuring 20 makes the item 80
            // wide. Identical text returns false without measuring.
            if (!str.Equals(lblTitle.Text))
            {

                Graphics g = lblTitle.CreateGraphics();
                int width = ControlHelper.GetStringWidth(str, g, this.lblTitle.Font);
                g.Dispose();
                bool result = false;
                if (width + 60 != Width)
                {
                    this.Width = width + 60;
                    result = true;
                }

                this.lblTitle.Text = str;
                return result;
            }
            return false;
        }

        private void SetColor()
        {
            mySplitLine_H1.BackColor = FillColor;

        }

        private void btnDel_Click(object sender, EventArgs e)
        {

            // If a BeforeDeleteEvent handler exists, its result decides; with several handlers,
            // the value from the last one invoked counts. With none, deletion goes ahead. The item
            // only raises events and never removes itself.
            if (BeforeDeleteEvent != null)
            {
                if (BeforeDeleteEvent.Invoke(this, e))
                {

                    if (DeleteItemEvent != null)
                    {
                        DeleteItemEvent.Invoke(this, e);
                    }
                }
            }
            else
            {
                if (DeleteItemEvent != null)
                {
                    DeleteItemEvent.Invoke(this, e);
                }
            }
        }
        private void Item_MouseDown(object sender, MouseEventArgs e)
        {
            if (SelectedItemEvent != null)
            {
                // sender is the item itself, even when the press was on the label or the
                // underline.
                SelectedItemEvent.Invoke(this, e);
            }
        }
        /// <summary>
        /// 设置选中
        /// </summary>
        /// <param name="selected"></param>
        public void SetSelect(bool selected)
        {
            if (selected)
            {
                this.lblTitle.ForeColor = Color.FromArgb(255, fontColor);
                this.mySplitLine_H1.Visible = true;
                // BringToFront keeps the underline above the label that fills the item.
                this.mySplitLine_H1.BringToFront();
                // Bottom padding lifts the text above the underline, capped at 15. Example: height
                // 30 and text height 20 give 10; text height 12 gives min(15, 18) = 15.
                this.lblTitle.Padding = new Padding(0, 0, 0, Math.Min(15, Height - TextRenderer.MeasureText(lblTitle.Text, lblTitle.Font).Height));

            }
            else
            {
                this.lblTitle.ForeColor = fontColor;
                this.mySplitLine_H1.Visible = false;
                this.lblTitle.Padding = new Padding(0, 0, 0, 10);

            }
            // With IsDelete false, the button stays hidden whatever the selection.
            if (IsDelete)
            {
                this.btnDel.Visible = selected;
            }
            IsSelect = selected;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            if (IsSelect)
            {
                if (isBord)
                {
                    GDIHelper.InitializeGraphics(g);
                    Rectangle r = DisplayRectangle;
                    // The end points lie 20 pixels below the rectangle, so only the left, top and
                    // right edges appear. x stops at Width - 2, which keeps the right edge inside
                    // the client area.
                    Point[] points =
                   {
                    new Point(r.X,r.Y+r.Height+20),
                    new Point (r.X,r.Y),
                    new Point(r.X+r.Width-2,r.Y),
                    new Point(r.X+r.Width-2,r.Y+r.Height+20),
                    };
                    using (Pen p = new Pen(borderColor))
                    {
                        g.DrawLines(p, points);
                    }
                }


            }
        }
        #endregion

    }
}
