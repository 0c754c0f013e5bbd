namespace SyleNo.MyControl.MyControl.Map
{
    partial class FrmRotation
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbTip = new System.Windows.Forms.Label();
            this.tbAngle = new System.Windows.Forms.TrackBar();
            this.txtAngel = new UCTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.tbAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // lbTip
            // 
            this.lbTip.AutoSize = true;
            this.lbTip.BackColor = System.Drawing.Color.Transparent;
            this.lbTip.ForeColor = System.Drawing.Color.Red;
            this.lbTip.Location = new System.Drawing.Point(19, 37);
            this.lbTip.Name = "lbTip";
            this.lbTip.Size = new System.Drawing.Size(137, 12);
            this.lbTip.TabIndex = 3;
            this.lbTip.Text = "输入旋转角度，回车确认";
            // 
            // tbAngle
            // 
            this.tbAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAngle.Location = new System.Drawing.Point(20, 87);
            this.tbAngle.Margin = new System.Windows.Forms.Padding(0);
            this.tbAngle.Maximum = 360;
            this.tbAngle.Name = "tbAngle";
            this.tbAngle.Size = new System.Drawing.Size(394, 45);
            this.tbAngle.TabIndex = 5;
            this.tbAngle.TickFrequency = 10;
            // 
            // txtAngel
            // 
            this.txtAngel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAngel.DecLength = 2;
            this.txtAngel.InputType = SyleNo.Common.Common.Enums.TextInputType.UnsignedInt;
            this.txtAngel.Location = new System.Drawing.Point(20, 60);
            this.txtAngel.MaxValue = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.txtAngel.MinValue = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.txtAngel.MyRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.txtAngel.Name = "txtAngel";
            this.txtAngel.OldText = null;
            this.txtAngel.PromptColor = System.Drawing.Color.Gray;
            this.txtAngel.PromptFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtAngel.PromptText = "输入旋转角度,回车";
            this.txtAngel.RegexPattern = "";
            this.txtAngel.Size = new System.Drawing.Size(394, 21);
            this.txtAngel.TabIndex = 4;
            this.txtAngel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAngel_KeyPress);
            // 
            // FrmRotation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 183);
            this.Controls.Add(this.tbAngle);
            this.Controls.Add(this.txtAngel);
            this.Controls.Add(this.lbTip);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRotation";
            this.ResizeState = SyleNo.MyControl.Common.Enums.ResizeType.All;
            this.ShowInTaskbar = false;
            this.Text = "旋转";
            ((System.ComponentModel.ISupportInitialize)(this.tbAngle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbTip;
        private UCTextBox txtAngel;
        private System.Windows.Forms.TrackBar tbAngle;
    }
}
