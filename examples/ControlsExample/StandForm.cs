using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.MyControl.Controls;
using SyleNo.MyControl.Forms;
using SyleNo.MyControl.MyControl.UControl;

namespace ControlsExample
{
    /// <summary>
    /// 数据录入对话框示例：编辑一个机位，数据为示例数据
    /// </summary>
    public class StandForm : ShowForm
    {
        public StandForm()
        {
            UserTitle = "机位信息";
            _node = new VpTreeNode { Name = "101", Text = "101机位" };
            _OriginData = new StandRecord();

            var name = new VpTextBox { Name = "StandName", Width = 200 };
            name.TextChanged += ct_ValueChanged;
            var length = new UCTextBoxWithUnit { Name = "Length", Unit = "米" };
            length.TextValueChangedEvent += Txt_TextValueChangedEvent;
            var longitude = new UCCoordinatesControl { Name = "Longitude", Width = 260 };
            longitude.TextValueChangedEvent += UC_TextValueChangedEvent;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(16) };
            table.Controls.Add(new Label { Text = "名称", AutoSize = true }, 0, 0);
            table.Controls.Add(name, 1, 0);
            table.Controls.Add(new Label { Text = "长度", AutoSize = true }, 0, 1);
            table.Controls.Add(length, 1, 1);
            table.Controls.Add(new Label { Text = "经度", AutoSize = true }, 0, 2);
            table.Controls.Add(longitude, 1, 2);
            Controls.Add(table);
            table.BringToFront();

            Load += (s, e) =>
            {
                OnDelayed<StandRecord>();
                var stand = (StandRecord)_OriginData;
                InitValue(name.Name, stand.StandName);
                InitValue(length.Name, stand.Length);
                InitValue(longitude.Name, stand.Longitude);
            };
        }

        /// <summary>
        /// 示例不保存到任何地方：接受修改并关闭
        /// </summary>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            ControlDataState = new VpDataState();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 示例机位记录
        /// </summary>
        public class StandRecord : BaseDal
        {
            public string StandName { get; set; }

            public double Length { get; set; }

            public double Longitude { get; set; }

            public override BaseResultEnt GetDataList<T>(IBaseDal param = null)
            {
                var stand = new StandRecord { StandName = param.Value, Length = 45.5, Longitude = 116.5876 };
                return new BaseResultEnt { ResultFlg = true, ResultList = new List<IBaseDal> { stand } };
            }
        }
    }
}
