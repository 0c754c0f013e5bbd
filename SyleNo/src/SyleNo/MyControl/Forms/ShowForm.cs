/*
 * Base dialog for showing, adding or editing one record: it keeps a themed button bar with Save
 * and Exit, and records each edited control value in ControlDataState, keyed by control name.
 * Subclasses set _node and _OriginData, then call OnDelayed. OnDelayed calls LoadData, which swaps
 * _OriginData for the first record found, and then fills the controls through InitTextBoxValue.
 * The change handlers record edits. When the form is about to close, ShowForm_BeforeClose checks
 * ControlDataState and can call the overridden btnSave_Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.MyControl.Common.Enums;
using SyleNo.MyControl.Common.Helper;
using SyleNo.MyControl.Controls;
using SyleNo.MyControl.MyControl;
using SyleNo.MyControl.MyControl.UControl;

namespace SyleNo.MyControl.Forms
{
    public partial class ShowForm : BaseForm
    {
        /// <summary>
        /// 数据状态
        /// </summary>
        protected VpDataState ControlDataState = new VpDataState();

        /// <summary>
        /// Holds the data access object that LoadData queries, and after a successful load, the
        /// loaded record itself.
        /// </summary>
        protected IBaseDal _OriginData;
        /// <summary>
        /// 当前节点
        /// </summary>
        protected VpTreeNode _node;
        /// <summary>
        /// 操作类型
        /// </summary>
        public OperateType OperateType {
            // Setting Show hides the button bar. Setting any other value later does not show it
            // again. The default is Add.
            get { return _operateType;}
            set
            {
                _operateType = value;
                if (_operateType == OperateType.Show)
                {
                    flpButtom.Visible = false;
                }
            }
        }

        private OperateType _operateType = OperateType.Add;

        /// <summary>
        /// 处理后的结果实体
        /// </summary>
        protected BaseResultEnt resultEnt = new BaseResultEnt();

        /// <summary>
        /// The theme colors are set after InitializeComponent, so they replace the designer's
        /// transparent back color.
        /// </summary>
        public ShowForm()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            BeforeClose += ShowForm_BeforeClose;
            BackColor = ExportsTheme.CurrentTheme.ThemeColor;
            CaptionColor = ExportsTheme.CurrentTheme.CaptionColor;
            flpButtom.BackColor = ExportsTheme.CurrentTheme.BaseColor;
        }

        protected string UserTitle
        {
            get { return Text;}
            // A null or empty title is ignored, and the current caption stays.
            set{ if(!String.IsNullOrEmpty(value)) Text = value;}
        }
        /// <summary>
        /// 是否显示保存按键
        /// </summary>
        protected bool ShowSaveButton
        {
            set { btnSave.Visible = value; }
        }
        /// <summary>
        /// 是否显示退出按键
        /// </summary>
        protected bool ShowExitButton
        {
            set { btnExit.Visible = value; }
        }
        /// <summary>
        /// 保存按键显示文字
        /// </summary>
        protected string SaveButtonText
        {
            set { btnSave.Text = value; }
        }
        protected bool ShowFlpButtom
        {
            set { flpButtom.Visible = value; }
        }
        /// <summary>
        /// 退出按键显示文字
        /// </summary>
        protected string ExitButtonText
        {
            set { btnExit.Text = value; }
        }
        /// <summary>
        /// 是否显示最大化按键
        /// </summary>
        protected bool ShowMaxButton
        {
            set { MaximizeBox = value; }
        }
        /// <summary>
        /// 是否显示最小化按键
        /// </summary>
        protected bool ShowMinButton
        {
            set { MinimizeBox = value; }
        }

        protected IBaseDal _SaveDataSource { get; set; }

        /// <summary>
        /// 需要重写的方法，每次打开界面的时候都需要重新加载数据
        /// </summary>
        protected virtual bool  LoadData<TModel>()
        {
            // _OriginData must already be set before this call.
            BaseResultEnt result = _OriginData.GetDataList<TModel>(_node);
            // A failed query shows an error naming _node.Value and leaves _OriginData unchanged.
            if (!result.ResultFlg)
            {
                SyleNo.MyControl.Common.Helper.MessageHelper.Intance.Error("错误提示", "获取【" + _node.Value + "】数据失败！", FindForm());
                return false;
            }
            // An empty result list gives null here, so LoadData returns false and OnDelayed skips
            // filling the controls.
            _OriginData = result.ResultList.ToList().FirstOrDefault();
            if(_OriginData == null)
            {
                return false;
            }
            
            return true;
        }

        protected void OnDelayed<TModel>()
        {
            if (LoadData<TModel>())
            {
                InitTextBoxValue<IBaseDal>(_OriginData);
            }
        }

        /// <summary>
        /// Records the starting value of a field, storing null as null and anything else by
        /// ToString, so later edits can be compared with it.
        /// </summary>
        protected virtual void InitValue(string name,object value)
        {
           ControlDataState.AddInitValue(name, value != null? value.ToString():null);
        }

        #region 文本框数值变化参数状态变化
        protected virtual void Txt_TextValueChangedEvent(object sender, EventArgs e)
        {
            UCTextBoxWithUnit ct = sender as UCTextBoxWithUnit;

            // The entry is keyed by the control's Name, so two controls with the same name share
            // one state entry.
            ControlDataState.AddModifyValue(ct.Name, ct.SubmitValue);
        }

        protected virtual void Txt_TextLostFocusEvent(object sender, EventArgs e,UCTextBoxWithUnit ctl)
        {
           
        }
        /// <summary>
        /// 保存checkbox选中状态
        /// </summary>
        private void Cb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            ControlDataState.AddModifyValue(cb.Name, cb.Checked.ToString());
        }
        /// <summary>
        /// 自定义下拉框数值变化状态保存
        /// </summary>
        protected virtual void Cmb_SelectedValueChanged(object sender, EventArgs e)
        {
            VpComboBox Cb = sender as VpComboBox;
            ControlDataState.AddModifyValue(Cb.Name, Cb.ToString());
        }
        /// <summary>
        /// 自定义坐标控件值变化状态保存
        /// </summary>
        protected virtual void UC_TextValueChangedEvent(object sender, EventArgs e, UCCoordinatesControl ctl)
        {        
            // Records the coordinate text under the control's own Name.
            ControlDataState.AddModifyValue(ctl.Name, ctl.TextValue.ToString());
        }
        /// <summary>
        /// 自定义坐标下拉框值变化状态保存
        /// </summary>
        protected virtual void UC_SelectValueChangedEvent(object sender, EventArgs e, UCCoordinatesControl ctl)
        {
            try
            {
                // Sets the coordinate control's type first, then records the selection under
                // TypeFieldName rather than Name. An exception is only logged, so the type may be
                // set with no record made.
                VpComboBox Cb = sender as VpComboBox;
                ctl.UCType = Cb.ToString();
                ControlDataState.AddModifyValue(ctl.TypeFieldName, Cb.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(ex.Message, ex);
            }
            
        }
        /// <summary>
        /// 单文本框值变化状态保存
        /// </summary>
        protected virtual void ct_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                VpTextBox ct = sender as VpTextBox;
                // Any exception here is logged and swallowed, so an edit can go unrecorded with no
                // message to the user.
                ControlDataState.AddModifyValue(ct.Name, ct.Text);
            }
            catch(Exception ex)
            {
                LogHelper.WriteErrorLog(ex.Message, ex);
            }
           
        }

        #endregion
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The base result is ignored. Every key is reported as not handled, so it still
            // reaches the focused control.
            base.ProcessCmdKey(ref msg, keyData);
            return false;
        }
        protected event DelegateEvent ExitEvent
        {
            add
            {
                // Only the first handler is kept. Further adds are ignored until that handler is
                // removed.
                if (_ExitEvent == null)
                {
                    _ExitEvent += value;
                }
            }
            remove
            {
                _ExitEvent -= value;
            }
        }
        /// <summary>
        /// 给所有的label设置初始状态
        /// 
        /// </summary>
        protected virtual void InitSetLabelProperty()
        {
            foreach (Control ctl in Controls)
            {
                SetChildControlFont<Label>(ctl); 
            }
        }

        /// <summary>
        /// Recurses down the control tree and styles only leaf controls of type T. For example, a
        /// Label inside a Panel inside the form: the Panel has children, so the method recurses,
        /// and the Label has none, so it gets ThemeFont and FontColor. A T that has children of its
        /// own is not styled.
        /// </summary>
        private  void SetChildControlFont<T>(Control ctl) where  T:Control
        {

            if (ctl.Controls.Count <= 0 )
            {
                if (ctl is T)
                {
                    ctl.Font = ExportsTheme.CurrentTheme.ThemeFont;
                    ctl.ForeColor = ExportsTheme.CurrentTheme.FontColor;
                }
                return;
            }
            foreach (Control control in ctl.Controls)
            {
                SetChildControlFont<T>(control);
            }
        }

        protected delegate void DelegateEvent(object sender, EventArgs e);

        // 保存
        protected virtual TModel GetSaveData<TModel>()
        {
            // Returns default, null for reference types, unless a subclass overrides it.
            return default(TModel);
        }
        protected virtual TModel GetSaveData<TModel>(out string msg)
        {
            // Gives the caller a message asking for this method to be overridden, and returns
            // default.
            msg = "请在子类中进行重新该方法";

            return default(TModel);
        }

        /// <summary>
        /// 保存按键
        /// </summary>
        protected virtual void btnSave_Click(object sender, EventArgs e)
        {
            // Subclasses must override this. ShowForm_BeforeClose also calls it when the user
            // chooses to save before closing.
            SyleNo.MyControl.Common.Helper.MessageHelper.Intance.Error("请在子类中重写btnSave_Click方法！", FindForm());
            return;
        }
        /// <summary>
        /// 退出按键
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close, so the caller receives Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// 关闭控件之前查看是否已经修改过数据，如果修改则提示是否保存
        /// </summary>
        protected virtual bool ShowForm_BeforeClose(object sender, EventArgs e)
        {
            // The prompt appears only when the form is not in Show mode and ControlDataState
            // reports a change. It uses _node.Text, so _node must be set by then.
            if (_operateType != OperateType.Show && ControlDataState != null && ControlDataState.VpState)
            {
                if (SyleNo.MyControl.Common.Helper.MessageHelper.Intance.Question("数据保存提示", "您已修改数据，是否保存【" + _node.Text + "】修改的数据", null) == DialogResult.OK)
                {
                    // Calls the save handler and returns false. Otherwise the method returns true
                    // to BeforeClose, which it is subscribed to in the constructor.
                    btnSave_Click(sender, e);
                    return false;
                }
            }
           return true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The Exit button is added before Save in a right-to-left flow, so Exit sits at the right
        /// edge and Save to its left. Save has TabIndex 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.flpButtom = new System.Windows.Forms.FlowLayoutPanel();
            this.btnExit = new SyleNo.MyControl.Controls.VpButton();
            this.btnSave = new SyleNo.MyControl.Controls.VpButton();
            this.flpButtom.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpButtom
            // 
            this.flpButtom.Controls.Add(this.btnExit);
            this.flpButtom.Controls.Add(this.btnSave);
            this.flpButtom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpButtom.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpButtom.Location = new System.Drawing.Point(3, 411);
            this.flpButtom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flpButtom.Name = "flpButtom";
            this.flpButtom.Size = new System.Drawing.Size(577, 50);
            this.flpButtom.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.CanChoose = false;
            this.btnExit.Image = null;
            this.btnExit.IsSelectState = false;
            this.btnExit.Location = new System.Drawing.Point(487, 4);
            this.btnExit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(87, 42);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSave
            // 
            this.btnSave.CanChoose = false;
            this.btnSave.Image = null;
            this.btnSave.IsSelectState = false;
            this.btnSave.Location = new System.Drawing.Point(394, 4);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 42);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ShowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.ClientSize = new System.Drawing.Size(583, 465);
            this.CloseButtonVisible = false;
            this.Controls.Add(this.flpButtom);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "ShowForm";
            this.ResizeState = SyleNo.MyControl.Common.Enums.ResizeType.All;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ShowForm";
            this.flpButtom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flpButtom;
        private VpButton btnExit;
        private VpButton btnSave;
        /// <summary>
        /// Backing delegate for ExitEvent. It holds at most one handler through that accessor.
        /// </summary>
        private DelegateEvent _ExitEvent;
    }
}
