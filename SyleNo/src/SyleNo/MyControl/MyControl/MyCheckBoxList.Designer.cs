namespace SyleNo.MyControl.MyControl {
    partial class MyCheckBoxList {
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
            if (disposing && (components != null)) {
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.vpTableLayoutPanel1 = new SyleNo.MyControl.Controls.VpTableLayoutPanel();
            this.vpTableLayoutPanel2 = new SyleNo.MyControl.Controls.VpTableLayoutPanel();
            this.cbAll = new System.Windows.Forms.CheckBox();
            this.lbMsg = new System.Windows.Forms.Label();
            this.dgvMain = new System.Windows.Forms.DataGridView();
            this.vpTableLayoutPanel1.SuspendLayout();
            this.vpTableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.SuspendLayout();
            // 
            // vpTableLayoutPanel1
            // 
            this.vpTableLayoutPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel1.ColumnCount = 1;
            this.vpTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel1.Controls.Add(this.vpTableLayoutPanel2, 0, 1);
            this.vpTableLayoutPanel1.Controls.Add(this.dgvMain, 0, 0);
            this.vpTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.vpTableLayoutPanel1.Name = "vpTableLayoutPanel1";
            this.vpTableLayoutPanel1.RowCount = 2;
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.vpTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.vpTableLayoutPanel1.Size = new System.Drawing.Size(221, 182);
            this.vpTableLayoutPanel1.TabIndex = 0;
            // 
            // vpTableLayoutPanel2
            // 
            this.vpTableLayoutPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(168)))), ((int)(((byte)(192)))));
            this.vpTableLayoutPanel2.ColumnCount = 2;
            this.vpTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.vpTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel2.Controls.Add(this.cbAll, 0, 0);
            this.vpTableLayoutPanel2.Controls.Add(this.lbMsg, 1, 0);
            this.vpTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vpTableLayoutPanel2.Location = new System.Drawing.Point(0, 152);
            this.vpTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.vpTableLayoutPanel2.Name = "vpTableLayoutPanel2";
            this.vpTableLayoutPanel2.RowCount = 1;
            this.vpTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.vpTableLayoutPanel2.Size = new System.Drawing.Size(221, 30);
            this.vpTableLayoutPanel2.TabIndex = 1;
            // 
            // cbAll
            // 
            this.cbAll.AutoSize = true;
            this.cbAll.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbAll.ForeColor = System.Drawing.SystemColors.Control;
            this.cbAll.Location = new System.Drawing.Point(3, 3);
            this.cbAll.Name = "cbAll";
            this.cbAll.Size = new System.Drawing.Size(54, 24);
            this.cbAll.TabIndex = 0;
            this.cbAll.Text = "全选";
            this.cbAll.UseVisualStyleBackColor = true;
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMsg.ForeColor = System.Drawing.SystemColors.Control;
            this.lbMsg.Location = new System.Drawing.Point(63, 0);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(155, 30);
            this.lbMsg.TabIndex = 1;
            this.lbMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMain.Location = new System.Drawing.Point(3, 3);
            this.dgvMain.Name = "dgvMain";
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Red;
            this.dgvMain.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvMain.RowTemplate.Height = 23;
            this.dgvMain.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMain.Size = new System.Drawing.Size(215, 146);
            this.dgvMain.TabIndex = 2;
            // 
            // MyCheckBoxList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.vpTableLayoutPanel1);
            this.Name = "MyCheckBoxList";
            this.Size = new System.Drawing.Size(221, 182);
            this.vpTableLayoutPanel1.ResumeLayout(false);
            this.vpTableLayoutPanel2.ResumeLayout(false);
            this.vpTableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Controls.VpTableLayoutPanel vpTableLayoutPanel1;
        private Controls.VpTableLayoutPanel vpTableLayoutPanel2;
        private System.Windows.Forms.CheckBox cbAll;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.DataGridView dgvMain;
    }
}
