using System;
using System.Windows.Forms;
using SyleNo.MyControl.Common.Enums;

namespace SyleNo.MyControl.MyControl.Map
{
    public partial class FrmRotation : Forms.BaseForm
    {
        private UCMap _map;

        private double _angle;

        public FrmRotation()
        {
            InitializeComponent();

            tbAngle.BackColor = ExportsTheme.CurrentTheme.BaseColor;
            tbAngle.ValueChanged += tbAngle_ValueChanged;
        }

        public FrmRotation(UCMap map, double angle) : this()
        {
            _map = map;
            _angle = angle;
            InitData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData()
        {
            // The handler is detached so that loading the current angle does not send it back to
            // the map.
            tbAngle.ValueChanged -= tbAngle_ValueChanged;
            txtAngel.Text = Convert.ToString(_angle);
            // The cast drops the fraction, so 45.7 becomes 45. A value outside the track bar's
            // 0..360 range throws ArgumentOutOfRangeException.
            tbAngle.Value = (int)_angle;
            tbAngle.ValueChanged += tbAngle_ValueChanged;
        }

        private void TriggerEvent(double angle)
        {
            _map.SetRatition(angle);
        }

        /// <summary>
        /// Dragging the bar rotates the map live at every step.
        /// </summary>
        private void tbAngle_ValueChanged(object sender, EventArgs e)
        {
            txtAngel.Text = Convert.ToString(tbAngle.Value);
            this.TriggerEvent(tbAngle.Value);
        }

        private void txtAngel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                tbAngle.ValueChanged -= tbAngle_ValueChanged;
                // The last text that passed the box's 0..360 check is used, so a pasted angle outside
                // the track bar's range is ignored. Unparseable text yields 0. The handler is off, so
                // the map is set only once, by the call below.
                int.TryParse(txtAngel.OldText, out var result);
                tbAngle.Value = result;
                tbAngle.ValueChanged += tbAngle_ValueChanged;
                this.TriggerEvent(result);
            }
        }
    }
}
