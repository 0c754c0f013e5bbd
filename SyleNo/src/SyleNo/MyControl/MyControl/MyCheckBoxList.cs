/*
 * A check-box list built on a DataGridView: assigning DataSource rebuilds a check column and a
 * read-only text column, one row per IBaseDal item. A row starts checked when its item's Key
 * matches one of Keys, so Keys must be set before DataSource. Clicks on check cells and the 全选 box
 * keep SelectedList in step with the grid and rewrite the count text in lbMsg. _TypeName names the
 * items in that text and in the text column header.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyleNo.Common.InterfaceDal;

namespace SyleNo.MyControl.MyControl {
    public partial class MyCheckBoxList: UserControl {
        /// <summary>
        /// Styles are set before InitializeComponent so the child controls are created on an
        /// already double-buffered, transparent-capable surface.
        /// </summary>
        public MyCheckBoxList() {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            // Headers stay hidden by default; ShowHeaderTitle can show them.
            dgvMain.ColumnHeadersVisible = false;
            dgvMain.CellContentClick += DgvMain_CellContentClick;
            // A quick second click toggles the box too, but arrives as a double click.
            dgvMain.CellContentDoubleClick += DgvMain_CellContentClick;
            cbAll.CheckStateChanged += CbAll_CheckedChanged;
            dgvMain.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // Row headers get a fixed width so the numbers drawn by DgvMain_RowPostPaint stay
            // inside a stable area.
            dgvMain.RowPostPaint += new DataGridViewRowPostPaintEventHandler(DgvMain_RowPostPaint);
        }

        #region 基础属性  

        private string _ProcType;

        public string ProcType {
            get { return _ProcType; }
            set { _ProcType = value; }
        }

        /// <summary>
        /// Only read by InitDataRows, so changing Keys after DataSource is assigned does not change
        /// which rows are checked until DataSource is assigned again.
        /// </summary>
        private List<int?> _Keys;

        public List<int?> Keys {
            get { return _Keys; }
            set { _Keys = value; }
        }

        #endregion

        #region 事件
        /// <summary>
        /// Only check-box cells in real rows count, since RowIndex is -1 for the header row. Each
        /// row's item comes from the check cell's Tag, set in InitDataRows.
        /// </summary>
        private void DgvMain_CellContentClick(object sender,DataGridViewCellEventArgs e) {
            if(e.ColumnIndex == 0&&e.RowIndex>-1) {
                var cell=dgvMain.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // FormattedValue is the last committed value and EditedFormattedValue is the value
                // after this click, so isChecked tells which way the box moved.
                var wasChecked=(bool)cell.FormattedValue;
                var isChecked=(bool)cell.EditedFormattedValue;
                if(_SelectedList==null) {
                    _SelectedList=new List<IBaseDal>();
                }
                var item=cell.Tag as IBaseDal;
                if(isChecked) {
                    _SelectedList.Add(item);
                }
                else {
                    // Removes the first matching occurrence; if the item is not in the list,
                    // nothing changes.
                    _SelectedList.Remove(item);
                }
                lbMsg.Text=$"共有{_TypeName}: {dgvMain.Rows?.Count??0} 项,已选{_TypeName}: {_SelectedList?.Count??0} 项";
            }
        }
        private void DgvMain_RowPostPaint(object sender,DataGridViewRowPostPaintEventArgs e) {
            // Text is confined to the row header (width minus 4) at the row's height, so the
            // number is centred inside the header.
            Rectangle bounds=new Rectangle(e.RowBounds.Location.X,e.RowBounds.Location.Y,dgvMain.RowHeadersWidth-4,e.RowBounds.Height);
            // Numbers are 1-based: RowIndex 0 draws "1".
            TextRenderer.DrawText(e.Graphics,(e.RowIndex+1).ToString(),dgvMain.RowHeadersDefaultCellStyle.Font,bounds,dgvMain.RowHeadersDefaultCellStyle.ForeColor,TextFormatFlags.HorizontalCenter|TextFormatFlags.VerticalCenter);
        }
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="typeName">类型名称: 例 停机位</param>
        public MyCheckBoxList(string typeName) : this() {
            // A null or empty name keeps the default 停机位.
            if(!string.IsNullOrEmpty(typeName)) {
                _TypeName=typeName;
            }
        }
        /// <summary>
        /// 设置消息提示文字颜色
        /// </summary>
        public Color MsgForeColor {
            // Both header controls share the colour so the bottom bar reads as one strip.
            set {
                this.lbMsg.ForeColor=value;
                this.cbAll.ForeColor=value;
            }
        }
        /// <summary>
        /// 设置消息提示背景颜色
        /// </summary>
        public Color MsgBackColor {
            set {
                this.lbMsg.BackColor=value;
                this.cbAll.BackColor=value;
            }
        }
        #region 属性/事件
        List<string> msgList=new List<string>();
        /// <summary>
        /// 类型说明 例 停机位
        /// </summary>
        private string _TypeName="停机位";

        /// <summary>
        /// Rebuilds the selection from scratch either way: checking adds every row's item in row
        /// order, while unchecking clears every box and leaves the list empty.
        /// </summary>
        private void CbAll_CheckedChanged(object sender,EventArgs e) {
            _SelectedList?.Clear();
            if(this.cbAll.Checked) {
                for(int i=0;i<dgvMain.Rows.Count;i++) {
                    dgvMain.Rows[i].Cells[0].Value=true;
                    // Writing the cell Value does not raise CellContentClick, so the list is
                    // filled here directly rather than by the click handler.
                    _SelectedList.Add(dgvMain.Rows[i].Cells[0].Tag as IBaseDal);
                }
                lbMsg.Text=$"共有{_TypeName}: {dgvMain.Rows?.Count??0} 项,已选{_TypeName}: {dgvMain.Rows?.Count??0} 项";

            }
            else {
                for(int i=0;i<dgvMain.Rows.Count;i++) {
                    dgvMain.Rows[i].Cells[0].Value=false;
                }
                _SelectedList?.Clear();
                lbMsg.Text=$"共有{_TypeName}: {dgvMain.Rows?.Count??0} 项,已选{_TypeName}: 0 项";
            }

        }
        /// <summary>
        /// 设置数据集合的 Key(BaseDal.Key)
        /// </summary>
        private string _ValueMember="Key";

        /// <summary>
        /// 设置数据集合的 Key(BaseDal.Key)
        /// </summary>
        public string ValueMember {
            get { return _ValueMember; }
            set {
                if(!string.IsNullOrEmpty(value)) {
                    _ValueMember=value;
                }
            }
        }
        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool ShowHeaderTitle {
            set {
                this.dgvMain.ColumnHeadersVisible=value;
            }
        }
        /// <summary>
        /// 设置数据集合的文本显示(BaseDal.Value)
        /// </summary>
        private string _DisplayMember="Value";

        /// <summary>
        /// 设置数据集合的文本显示(BaseDal.Value)
        /// </summary>
        public string DisplayMember {
            get { return _DisplayMember; }
            set {
                if(!string.IsNullOrEmpty(value)) {
                    _DisplayMember=value;
                }
            }
        }
        /// <summary>
        /// 设置或者获取数据集
        /// </summary>
        private List<IBaseDal> _DataSource;
        /// <summary>
        /// 设置或者获取数据集
        /// </summary>

        public List<IBaseDal> DataSource {
            get { return _DataSource; }
            // Every assignment rebuilds all rows and resets SelectedList, dropping any selection
            // made by hand.
            set {
                _DataSource=value;
                InitDataRows();
            }
        }
        /// <summary>
        /// 选中项
        /// </summary>
        private List<IBaseDal> _SelectedList;
        /// <summary>
        /// 选中项
        /// </summary>
        public List<IBaseDal> SelectedList {
            // Returns the live list, not a copy; it is replaced by a new instance whenever
            // DataSource is assigned.
            get { return this._SelectedList; }
        }
        #endregion
        /// <summary>
        /// Columns and rows are both cleared before rebuilding, so calling this again never stacks
        /// columns.
        /// </summary>
        private void InitDataRows() {
            _SelectedList=new List<IBaseDal>();
            this.dgvMain.Columns.Clear();
            this.dgvMain.Rows.Clear();
            DataGridViewCheckBoxColumn chk=new DataGridViewCheckBoxColumn { Name="ColSelected",DataPropertyName=typeof(bool).Name };
            chk.DefaultCellStyle.Alignment=DataGridViewContentAlignment.MiddleCenter;
            chk.AutoSizeMode=DataGridViewAutoSizeColumnMode.None;
            chk.Width=30;
            chk.HeaderText="全选";
            chk.Visible=true;
            this.dgvMain.Columns.Add(chk);
            DataGridViewTextBoxColumn txt=new DataGridViewTextBoxColumn { Name="Value",DataPropertyName=typeof(String).Name };
            txt.DefaultCellStyle.Alignment=DataGridViewContentAlignment.MiddleCenter;
            txt.AutoSizeMode=DataGridViewAutoSizeColumnMode.Fill;
            txt.HeaderText=_TypeName;
            txt.Visible=true;
            this.dgvMain.Columns.Add(txt);
            // With a null or empty source only the two columns are built.
            var count=0;
            if(this._DataSource!=null&&this._DataSource.Count>0) {
                foreach(IBaseDal item in this._DataSource) {
                    DataGridViewRow row=new DataGridViewRow();

                    row.Tag=item;
                    DataGridViewCheckBoxCell chkCell=new DataGridViewCheckBoxCell();
                    // Keys are compared as text with item.Key: Keys {3, 7} and item.Key "7" gives
                    // true. A null Keys leaves every row unchecked.
                    bool isSelected=_Keys?.Exists(t => t?.ToString()==item.Key)??false;
                    if(isSelected) {
                        count=count+1;
                        this._SelectedList.Add(item);
                    }
                    chkCell.Value=isSelected;
                    // The click handler reads the item from this cell's Tag, so it is set here as
                    // well as on the row.
                    chkCell.Tag=item;
                    row.Cells.Add(chkCell);
                    chkCell.ReadOnly=false;
                    DataGridViewTextBoxCell cell=new DataGridViewTextBoxCell();
                    cell.Value=item.Value;
                    row.Cells.Add(cell);
                    cell.ReadOnly=true;
                    this.dgvMain.Rows.Add(row);
                }
            }
            // count equals the number of rows checked from Keys: five rows with two matches gives
            // 5 total, 2 selected.
            this.lbMsg.Text=$"共有{_TypeName}: {dgvMain.Rows?.Count??0} 项,已选{_TypeName}: {count} 项";
        }


    }
}
