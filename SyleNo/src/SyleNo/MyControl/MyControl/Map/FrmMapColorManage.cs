/*
 * Lets the user view and change a UCMap's background colour through a read-only text box. The map
 * constructor wires the box's click handler and then loads the map's current colour, which arrives
 * as an int and is shown both as the box's back colour and as the number. Clicking the box opens
 * the colour dialog. On OK, the chosen colour is shown the same way and passed to the map, and any
 * exception is reported as a warning.
 */
using System;
using System.Windows.Forms;
using SyleNo.Common.Common.Helper;
using SyleNo.MyControl.Common.Enums;
using SyleNo.MyControl.Common.Helper;

namespace SyleNo.MyControl.MyControl.Map
{
    public partial class FrmMapColorManage : Forms.BaseForm
    {
        private UCMap _map;

        public FrmMapColorManage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor wires the click handler and loads the colour. A form built with
        /// the parameterless constructor shows an empty box and does nothing when clicked.
        /// </summary>
        public FrmMapColorManage(UCMap uCMap) : this()
        {
            _map = uCMap;
            InitControl();
            Init();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        public void InitControl()
        {
            this.txtColor.MouseClick += TxtColor_MouseClick;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void Init()
        {
            if (_map != null)
            {
                var backColor = _map.GetBackColor();
                txtColor.BackColor = backColor.IntToColor();
                txtColor.Text = Convert.ToString(backColor);
            }
        }

        private void TxtColor_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.cdSel.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var colorValue = cdSel.Color;
                    txtColor.BackColor = colorValue;
                    var intValue = colorValue.ColorToInt();
                    txtColor.Text = Convert.ToString(intValue);

                    _map.SetBackColor(colorValue);
                }
                catch (Exception ex)
                {
                    MessageHelper.Intance.Warning(ex.Message, null);
                }
            }
        }
    }
}
