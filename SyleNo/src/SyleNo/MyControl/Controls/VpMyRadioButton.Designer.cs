namespace SyleNo.MyControl.Controls
{
    partial class VpMyRadioButton
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.vpTableLayoutPanel1 = new SyleNo.MyControl.Controls.VpTableLayoutPanel();
            this.vpTableLayoutPanel2 = new SyleNo.MyControl.Controls.VpTableLayoutPanel();
            this.pbFirst = new System.Windows.Forms.PictureBox();
            this.lbFirst = new System.Windows.Forms.Label();
            this.vpTableLayoutPanel3 = new SyleNo.MyControl.Controls.VpTableLayoutPanel();
            this.pbNext = new System.Windows.Forms.PictureBox();
            this.lbNext = new System.Windows.Forms.Label();
            this.vpTableLayoutPanel1.SuspendLayout();
            this.vpTableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFirst)).BeginInit();
            this.vpTableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNext)).BeginInit();
            this.SuspendLayout();
            // 
            // vpTableLayoutPanel1
            // 
            this.vpTableLayoutPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel1.ColumnCount = 2;
            this.vpTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel1.Controls.Add(this.vpTableLayoutPanel2, 0, 0);
            this.vpTableLayoutPanel1.Controls.Add(this.vpTableLayoutPanel3, 1, 0);
            this.vpTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.vpTableLayoutPanel1.Name = "vpTableLayoutPanel1";
            this.vpTableLayoutPanel1.RowCount = 1;
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.vpTableLayoutPanel1.Size = new System.Drawing.Size(267, 40);
            this.vpTableLayoutPanel1.TabIndex = 0;
            // 
            // vpTableLayoutPanel2
            // 
            this.vpTableLayoutPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel2.ColumnCount = 2;
            this.vpTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.vpTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.vpTableLayoutPanel2.Controls.Add(this.pbFirst, 0, 0);
            this.vpTableLayoutPanel2.Controls.Add(this.lbFirst, 1, 0);
            this.vpTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.vpTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel2.Name = "vpTableLayoutPanel2";
            this.vpTableLayoutPanel2.RowCount = 1;
            this.vpTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel2.Size = new System.Drawing.Size(133, 40);
            this.vpTableLayoutPanel2.TabIndex = 0;
            // 
            // pbFirst
            // 
            this.pbFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbFirst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbFirst.Image = global::SyleNo.MyControl.Properties.Resources._checked;
            this.pbFirst.Location = new System.Drawing.Point(3, 3);
            this.pbFirst.Name = "pbFirst";
            this.pbFirst.Size = new System.Drawing.Size(33, 34);
            this.pbFirst.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbFirst.TabIndex = 0;
            this.pbFirst.TabStop = false;
            this.pbFirst.Click += new System.EventHandler(this.pbFirst_Click);
            // 
            // lbFirst
            // 
            this.lbFirst.AutoSize = true;
            this.lbFirst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFirst.Location = new System.Drawing.Point(42, 0);
            this.lbFirst.Name = "lbFirst";
            this.lbFirst.Size = new System.Drawing.Size(88, 40);
            this.lbFirst.TabIndex = 1;
            this.lbFirst.Text = "选项一";
            this.lbFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbFirst.Click += new System.EventHandler(this.pbFirst_Click);
            // 
            // vpTableLayoutPanel3
            // 
            this.vpTableLayoutPanel3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel3.ColumnCount = 2;
            this.vpTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.vpTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.vpTableLayoutPanel3.Controls.Add(this.pbNext, 0, 0);
            this.vpTableLayoutPanel3.Controls.Add(this.lbNext, 1, 0);
            this.vpTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel3.Location = new System.Drawing.Point(133, 0);
            this.vpTableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel3.Name = "vpTableLayoutPanel3";
            this.vpTableLayoutPanel3.RowCount = 1;
            this.vpTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel3.Size = new System.Drawing.Size(134, 40);
            this.vpTableLayoutPanel3.TabIndex = 1;
            // 
            // pbNext
            // 
            this.pbNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbNext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbNext.Image = global::SyleNo.MyControl.Properties.Resources._unchecked;
            this.pbNext.Location = new System.Drawing.Point(3, 3);
            this.pbNext.Name = "pbNext";
            this.pbNext.Size = new System.Drawing.Size(34, 34);
            this.pbNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbNext.TabIndex = 0;
            this.pbNext.TabStop = false;
            this.pbNext.Click += new System.EventHandler(this.pbNext_Click);
            // 
            // lbNext
            // 
            this.lbNext.AutoSize = true;
            this.lbNext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbNext.Location = new System.Drawing.Point(43, 0);
            this.lbNext.Name = "lbNext";
            this.lbNext.Size = new System.Drawing.Size(88, 40);
            this.lbNext.TabIndex = 1;
            this.lbNext.Text = "选项二";
            this.lbNext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbNext.Click += new System.EventHandler(this.pbNext_Click);
            // 
            // VpMyRadioButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.vpTableLayoutPanel1);
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.Name = "VpMyRadioButton";
            this.Size = new System.Drawing.Size(267, 40);
            this.vpTableLayoutPanel1.ResumeLayout(false);
            this.vpTableLayoutPanel2.ResumeLayout(false);
            this.vpTableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFirst)).EndInit();
            this.vpTableLayoutPanel3.ResumeLayout(false);
            this.vpTableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNext)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private VpTableLayoutPanel vpTableLayoutPanel1;
        private VpTableLayoutPanel vpTableLayoutPanel2;
        private VpTableLayoutPanel vpTableLayoutPanel3;
        private System.Windows.Forms.PictureBox pbFirst;
        private System.Windows.Forms.PictureBox pbNext;
        private System.Windows.Forms.Label lbFirst;
        private System.Windows.Forms.Label lbNext;
    }
}
