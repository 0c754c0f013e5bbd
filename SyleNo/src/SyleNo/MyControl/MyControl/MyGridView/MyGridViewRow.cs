/*
 * A single table row drawn as a UserControl. On load it lays out Columns equal-width percentage
 * columns, lets one AddDataRow subscriber fill the cells, and can append a 60-pixel checkbox
 * column whose state is mirrored in Checked. Clicks on the table's own surface are passed to one
 * ClickItem subscriber along with the table. Columns, HasCheckBox and both handlers must be set
 * before the control loads, because Init reads them only then.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl.MyGridView
{
    /// <summary>
    /// 自定义gridviewrow
    /// 
    /// </summary>
    public partial class MyGridViewRow : UserControl
    {
        public delegate void DelegateAddDataRow(TableLayoutPanel tlp, object data);
        public event DelegateAddDataRow AddDataRow
        {
            // Only the first subscriber is kept. Later adds are ignored until that one is removed.
            // ClickItem works the same way.
            add
            {
                if (_AddDataRow == null)
                {
                    this._AddDataRow += value;
                }
            }
            remove => this._AddDataRow -= value;
        }

        public delegate void DelegateClickItem(object sender, EventArgs e, TableLayoutPanel tlp);
        public event DelegateClickItem ClickItem
        {
            add
            {
                if (_ClickItem == null)
                {
                    this._ClickItem += value;
                }
            }
            remove => this._ClickItem -= value;
        }

        private DelegateAddDataRow _AddDataRow;

        private DelegateClickItem _ClickItem;

        private bool _HasCheckBox;
        public bool HasCheckBox
        {
            get => _HasCheckBox;
            set => _HasCheckBox = value;
        }

        private int _Columns;
        /// <summary>
        /// 获取或者设置列数
        /// </summary>
        [System.ComponentModel.Category("VpProperties")]//类别
        [System.ComponentModel.Description("获取或设置列数")]//描述
        [System.ComponentModel.DefaultValue(1)]//默认值
        [System.ComponentModel.Browsable(true)]//是否在设计器中显示
        public int Columns
        {
            get => _Columns;
            set => _Columns = value;
        }

        /// <summary>
        /// 获取或者设置背景颜色
        /// </summary>
        [System.ComponentModel.Category("VpProperties")]//类别
        [System.ComponentModel.Description("获取或设置背景颜色")]//描述       
        [System.ComponentModel.Browsable(true)]//是否在设计器中显示
        public Color DataColor
        {
            get => tlpMain.BackColor;
            set => tlpMain.BackColor = value;
        }

        private bool _Checked;
        public bool Checked
        {
            get => _Checked;
            set
            {
                _Checked = value;
                // Needs the checkbox to exist, meaning HasCheckBox was true when the row loaded.
                // Otherwise First throws InvalidOperationException.
                tlpMain.Controls.OfType<CheckBox>().First().Checked = value;
            }
        }

        public MyGridViewRow()
        {
            InitializeComponent();
            Margin = new Padding(0, 0, 15, 0);
            Anchor = (((AnchorStyles.Left | AnchorStyles.Right)));

            //双缓存，防止绘制时闪烁
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }



        /// <summary>
        /// Layout is built here rather than in the constructor, so properties set after
        /// construction still take effect.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Init();
            base.OnLoad(e);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        void Init()
        {
            tlpMain.Click += TlpMain_Click;
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.ColumnStyles.Clear();
            tlpMain.RowStyles.Clear();
            tlpMain.AutoScroll = false;
            tlpMain.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tlpMain.RowCount = 1;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

            // The designer leaves ColumnCount at 1 and this loop adds to it. With Columns = 3 the
            // result is ColumnCount 4 and three 33.33% styles, and the extra column is where the
            // checkbox goes at index 3. With Columns = 0 the loop is skipped, so there is no
            // division by zero.
            for (var i = 0; i < _Columns; i++)
            {
                tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, (float)100 / _Columns));
                tlpMain.ColumnCount += 1;
            }
            object data = null;
            // The subscriber fills the table's cells itself. The data argument is always null
            // here.
            _AddDataRow?.Invoke(tlpMain, data);
            tlpMain.Dock = DockStyle.Fill;

            if (_HasCheckBox)
            {
                tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));
                var cb = new CheckBox
                {
                    Tag = data
                };
                // Keeps the backing field in step with user clicks, so the Checked getter reports
                // the box's real state.
                cb.CheckedChanged += (s, e) =>
                {
                    _Checked = cb.Checked;
                };
                cb.AutoSize = true;
                cb.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                tlpMain.Controls.Add(cb, _Columns, 0);
            }
        }


        /// <summary>
        /// Fires only for clicks on the table panel itself. Clicks on controls placed in its cells
        /// raise their own events instead.
        /// </summary>
        public void TlpMain_Click(object sender, EventArgs e)
        {
            _ClickItem?.Invoke(sender, e, tlpMain);
        }
    }
}
