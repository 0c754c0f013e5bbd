/*
 * Edits a DataGridViewSearchListCell as a UCComboboxList that the grid hosts through
 * IDataGridViewEditingControl. The grid sets EditingControlDataGridView and the row index.
 * PrepareEditingControlForEdit then loads the current cell's value as SelectedValue and opens the
 * list, with the SelectChanged handler detached so that loading does not mark the cell dirty.
 * Later selection changes and Up-arrow moves call NotifyDataGridViewOfValueChange. The committed
 * value is the control's Text, which the cell's ParseFormattedValue maps back to a key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyleNo.MyControl.MyControl.UCComboboxEx;

namespace SyleNo.MyControl.MyControl.GridViewEx.Custom
{
    public class DataGridViewSearchListCellEditingControl : UCComboboxList, IDataGridViewEditingControl
    {
        [System.Runtime.InteropServices.DllImport("USER32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        DataGridView dataGridView;
        /// <summary>
        /// Set by the first change and read back by the grid through EditingControlValueChanged.
        /// While it is true, further changes send no new dirty notification.
        /// </summary>
        bool valueChanged;
        int rowIndex;
        private System.ComponentModel.IContainer components;
        public virtual DataGridView EditingControlDataGridView { get { return dataGridView; } set { dataGridView = value; } }
        public virtual object EditingControlFormattedValue
        {
            get { return this.Text; }
            set
            {
                // The assigned value must be a string or null, and assigning it marks the cell
                // dirty.
                Text = (string)value;
                NotifyDataGridViewOfValueChange();
            }
        }
        public virtual int EditingControlRowIndex { get { return rowIndex; } set { rowIndex = value; } }
        public virtual bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }
        public virtual Cursor EditingPanelCursor { get { return Cursors.Hand; } }
        public virtual bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridViewSearchListCellEditingControl()
        {
            this.TabStop = false;
            this.Margin = new Padding(0);
            this.DropDownStyle = UCDrapItem.UIDropDownStyle.DropDownList;
            Radius = 1;
            AddEvent();
        }
        private void AddEvent()
        {
            this.SelectChanged += DataGridViewSearchListCellEditingControl_SelectChanged;
        }

        private void RemoveEvent()
        {
            this.SelectChanged -= DataGridViewSearchListCellEditingControl_SelectChanged;
        }
        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            // A translucent back color is made opaque on both this control and the grid's editing
            // panel. That branch reads dataGridView, so the grid must already be set.
            if (dataGridViewCellStyle.BackColor.A < 255)
            {
                Color opaqueBackColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
                this.BackColor = opaqueBackColor;
                dataGridView.EditingPanel.BackColor = opaqueBackColor;
            }
            else
            {
                this.BackColor = dataGridViewCellStyle.BackColor;
            }
            this.ForeColor = dataGridViewCellStyle.ForeColor;
        }

        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Modifier bits are masked off, so Shift+Down is handled like Down.
            Keys key = (keyData & Keys.KeyCode);

            switch (key)
            {
                // Down moves to the next drop-list entry, translated through _dropIndexes into a
                // SelectedIndex. With no DataSource or at the last entry, the key falls through to
                // the final rule.
                case Keys.Down:
                    if (this.DataSource != null && this.DropList.SelectedIndex < this.DropList.Items.Count - 1)
                    {
                        this.SelectedIndex = _dropIndexes[this.DropList.SelectedIndex + 1];
                        return true;
                    }
                    break;

                case Keys.Up:
                    // Up moves to the previous entry the same way and also marks the cell dirty
                    // directly.
                    if (this.DataSource != null && this.DropList.SelectedIndex > 0)
                    {
                        this.SelectedIndex = _dropIndexes[this.DropList.SelectedIndex - 1];
                        this.NotifyDataGridViewOfValueChange();
                        return true;
                    }
                    break;

                // These navigation keys always stay with the control.
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Prior:
                case Keys.Right:
                case Keys.Next:
                    return true;
            }

            // Any other key goes to the control only when the grid does not want it.
            return !dataGridViewWantsInputKey;
        }

        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
            try
            {
                // The handler is detached while the value loads and is re-added in finally, even
                // if loading throws. A missing grid, current cell or value loads an empty string.
                RemoveEvent();
                this.SelectedValue = EditingControlDataGridView?.CurrentCell?.Value ?? "";
                this.OpenVisible();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                AddEvent();
            }
        }

        private void NotifyDataGridViewOfValueChange()
        {
            // Only the first change notifies the grid until valueChanged is cleared.
            if (!valueChanged)
            {
                valueChanged = true;
                this.dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.Text;
        }

        private void DataGridViewSearchListCellEditingControl_SelectChanged(object sender, object value)
        {
            NotifyDataGridViewOfValueChange();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
