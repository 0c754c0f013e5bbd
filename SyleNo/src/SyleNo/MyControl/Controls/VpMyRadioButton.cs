/*
 * Two-option selector built on the designer's picture boxes and labels, with one picture and one
 * label on each side. The two backing flags are kept opposite by both setters, and each setter
 * swaps the checked and unchecked images to match. A click on either part of a side flips that
 * side's flag, and through the setter the other side's flag too. The click is then reported
 * through ClickItem with the control itself attached.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SyleNo.MyControl.Controls
{
    [ToolboxBitmap(typeof(RadioButton))]
    public partial class VpMyRadioButton : UserControl
    {
        /// <summary>
        /// 第一个是否选中
        /// </summary>
        private bool _FirstChecked = true;
        /// <summary>
        /// 下一个是否选中
        /// </summary>
        private bool _NextChecked;
        /// <summary>
        /// 对一选项名
        /// </summary>
        [System.ComponentModel.Category("VpProperties")]
        [System.ComponentModel.DefaultValue("选项一")]
        [System.ComponentModel.Description("选项一名称")]
        public string FirstText { get { return lbFirst.Text; } set { lbFirst.Text = value; } }
        /// <summary>
        /// 第一个选项是否选中
        /// </summary>
        [System.ComponentModel.Category("VpProperties")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("选项一选中")]
        public bool FirstChecked
        {
            // Setting either value also sets _NextChecked to its opposite. For example,
            // FirstChecked = false leaves _NextChecked true and shows the checked image on pbNext.
            set
            {
                _FirstChecked = value;
                _NextChecked = !value;
                if (value)
                {
                    pbNext.Image = Properties.Resources._unchecked;
                    pbFirst.Image = Properties.Resources._checked;
                }
                else
                {
                    pbNext.Image = Properties.Resources._checked;
                    pbFirst.Image = Properties.Resources._unchecked;
                }
            }
            get { return _FirstChecked; }
        }

        /// <summary>
        /// 对二选项名
        /// </summary>
        [System.ComponentModel.Category("VpProperties")]
        [System.ComponentModel.DefaultValue("选项二")]
        [System.ComponentModel.Description("选项二名称")]
        public string NextText { get { return lbNext.Text; } set { lbNext.Text = value; } }
        /// <summary>
        /// 第二个选项是否选中
        /// </summary>
        [System.ComponentModel.Category("VpProperties")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("选项二选中")]
        public bool NextChecked
        {
            // Mirrors the FirstChecked setter, so the two options can never be both checked or
            // both unchecked.
            set
            {
                _NextChecked = value;
                _FirstChecked = !value;
                if (value)
                {
                    pbNext.Image = Properties.Resources._checked;
                    pbFirst.Image = Properties.Resources._unchecked;
                }
                else
                {
                    pbFirst.Image = Properties.Resources._checked;
                    pbNext.Image = Properties.Resources._unchecked;
                }
            }
            get { return _NextChecked; }
        }

        /// <summary>
        /// InitializeComponent wires pbFirst_Click to both pbFirst and lbFirst, and pbNext_Click to
        /// both pbNext and lbNext.
        /// </summary>
        public VpMyRadioButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 左边单选击击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbFirst_Click(object sender, EventArgs e)
        {
            // This is a flip, not a plain set. Clicking a side that is already checked moves the
            // selection to the other side.
            FirstChecked = !_FirstChecked;
            // sender is the picture box or label that was clicked. The control itself goes in the
            // third argument, so a handler can read FirstChecked after the flip.
            _ClickItem?.Invoke(sender, e, this);
        }
        /// <summary>
        /// 右边单选点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbNext_Click(object sender, EventArgs e)
        {
            NextChecked = !_NextChecked;
            _ClickItem?.Invoke(sender, e, this);
        }

        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="vpMyRadioButton"></param>
        public delegate void DelegateClickItem(object sender, EventArgs e, VpMyRadioButton vpMyRadioButton);

        /// <summary>
        /// Holds at most one handler, because the add accessor below only stores a value while this
        /// field is null.
        /// </summary>
        private DelegateClickItem _ClickItem;
        /// <summary>
        /// 事件
        /// </summary>
        [System.ComponentModel.Category("VpEvent")]
        [System.ComponentModel.Description("点击事件")]
        public event DelegateClickItem ClickItem
        {
            add
            {
                // Once a handler is held, any further subscription is dropped without notice until
                // it is removed.
                if (_ClickItem == null)
                {
                    _ClickItem += value;
                }
            }
            remove
            {
                _ClickItem -= value;
            }
        }
    }
}
