namespace SyleNo.MyControl.MyControl.ListEx
{
    partial class MyHorizontalListItem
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnDel = new System.Windows.Forms.PictureBox();
            this.mySplitLine_H1 = new SyleNo.MyControl.MyControl.Split.MySplitLine_H();
            ((System.ComponentModel.ISupportInitialize)(this.btnDel)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(80, 30);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "项目";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnDel
            // 
            this.btnDel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDel.Image = global::SyleNo.MyControl.Properties.Resources.close1;
            this.btnDel.Location = new System.Drawing.Point(62, 2);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(15, 15);
            this.btnDel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnDel.TabIndex = 3;
            this.btnDel.TabStop = false;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // mySplitLine_H1
            // 
            this.mySplitLine_H1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mySplitLine_H1.BackColor = System.Drawing.Color.White;
            this.mySplitLine_H1.Location = new System.Drawing.Point(25, 15);
            this.mySplitLine_H1.Margin = new System.Windows.Forms.Padding(0);
            this.mySplitLine_H1.Name = "mySplitLine_H1";
            this.mySplitLine_H1.Size = new System.Drawing.Size(25, 3);
            this.mySplitLine_H1.TabIndex = 0;
            this.mySplitLine_H1.TabStop = false;
            // 
            // MyHorizontalListItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.mySplitLine_H1);
            this.Controls.Add(this.lblTitle);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "MyHorizontalListItem";
            this.Size = new System.Drawing.Size(80, 30);
            ((System.ComponentModel.ISupportInitialize)(this.btnDel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private Split.MySplitLine_H mySplitLine_H1;
        private System.Windows.Forms.PictureBox btnDel;




    }
}
