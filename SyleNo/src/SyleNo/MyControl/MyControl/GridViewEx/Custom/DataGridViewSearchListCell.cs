/*
 * Defines a DataGridView combo-box cell that binds to a list through ValueMember and
 * DisplayMember, stores the key as the cell value and shows the matching display text.
 * GetFormattedValue turns a stored key into display text, and ParseFormattedValue turns edited
 * text back into a key; both scan the DataSource list by reflection. When the cell is not being
 * edited, Paint renders a hidden per-thread UCComboboxList into a per-thread bitmap and copies
 * that bitmap into the cell, so all cells painted on one thread share those two objects. When the
 * cell is edited, the grid creates a DataGridViewSearchListCellEditingControl and
 * InitializeEditingControl binds it. The property setters push later changes to that control only
 * if it is editing this cell's row, and then refresh the cell or the column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SyleNo.MyControl.MyControl.UCComboboxEx;

namespace SyleNo.MyControl.MyControl.GridViewEx.Custom
{
    public class DataGridViewSearchListCell : DataGridViewComboBoxCell
    {
        #region 属性
        /// <summary>
        /// Starting size of the per-thread rendering bitmap: the constructor resets it to 100x22,
        /// and Paint only ever enlarges it. The width constant is also reused in Paint as the extra
        /// vertical offset that moves the painting control out of view.
        /// </summary>
        private const int DefaultRenderingBitmapWidth = 100;
        private const int DefaultRenderingBitmapHeight = 22;
        /// <summary>
        /// Default member names read by reflection. "Key" and "Value" match the properties of, for
        /// example, a list of KeyValuePair items.
        /// </summary>
        internal const string DefaultDisplayMember = "Value";
        internal const string DefaultValueMember = "Key";
        private string _displayMember = DefaultDisplayMember;

        private string _valueMember = DefaultValueMember;
        /// <summary>
        /// Cached binding and selection state. The setters copy it to the editing control only
        /// while that control is editing this cell's row.
        /// </summary>
        private object _dataSource;
        private object _selectedValue;
        private int _selectedIndex = -1;
        private object _selectedItem;

        private static readonly DataGridViewContentAlignment anyRight = DataGridViewContentAlignment.TopRight | DataGridViewContentAlignment.MiddleRight | DataGridViewContentAlignment.BottomRight;
        private static readonly DataGridViewContentAlignment anyCenter = DataGridViewContentAlignment.TopCenter | DataGridViewContentAlignment.MiddleCenter | DataGridViewContentAlignment.BottomCenter;

        /// <summary>
        /// Returned by EditType, so the grid creates a DataGridViewSearchListCellEditingControl
        /// whenever this cell enters edit mode.
        /// </summary>
        private static Type defaultEditType = typeof(DataGridViewSearchListCellEditingControl);

        private static Type defaultValueType = typeof(string);
        /// <summary>
        /// ThreadStatic: each thread has its own bitmap and painting control, and every cell
        /// painted on that thread reuses them.
        /// </summary>
        [ThreadStatic]
        private static Bitmap renderingBitmap;
        [ThreadStatic]
        private static UCComboboxList paintingComboboxList;

        [DllImport("USER32.DLL", EntryPoint = "VkKeyScan", CharSet = CharSet.Auto)]
        private static extern short VkKeyScan(char key);

        /// <summary>
        /// The object comparison is by reference, so a different but equal object still counts as a
        /// change. A change stores the value, forwards it to an editing control on this row, and
        /// then redraws.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public override object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource != value)
                {
                    SetDataSource(RowIndex, value);
                    OnCommonChange();
                }
            }
        }

        /// <summary>
        /// Compared by reference like DataSource, so assigning a new boxed 5 over an existing boxed
        /// 5 still runs the update and the redraw.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public object SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                if (_selectedValue != value)
                {
                    SetSelectedValue(RowIndex, value);
                    OnCommonChange();
                }
            }
        }
        /// <summary>
        /// Compared by value and starts at -1, so assigning the current index does nothing.
        /// </summary>
        [System.ComponentModel.DefaultValue(-1)]
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex != value)
                {
                    SetSelectedIndex(RowIndex, value);
                    OnCommonChange();
                }
            }
        }
        [System.ComponentModel.DefaultValue(null)]
        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem != value)
                {
                    SetSelectedItem(RowIndex, value);
                    OnCommonChange();
                }
            }
        }
        /// <summary>
        /// Strings compare by content, so re-assigning the same member name skips both the update
        /// and the redraw.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultDisplayMember)]
        public override string DisplayMember
        {
            get { return _displayMember; }
            set
            {
                if (_displayMember != value)
                {
                    SetDisPlayMember(RowIndex, value);
                    OnCommonChange();
                }
            }
        }
        [System.ComponentModel.DefaultValue(DefaultValueMember)]
        public override string ValueMember
        {
            get { return _valueMember; }
            set
            {
                if (_valueMember != value)
                {
                    SetValueMember(RowIndex, value);
                    OnCommonChange();
                }
            }
        }
        #endregion
        #region 方法 Internal
        /// <summary>
        /// Each Set method stores the value first, so the cell keeps it even when no editing
        /// control takes it. The value is copied to the editing control only when
        /// OwnsEditingSearchList confirms that control is editing rowIndex.
        /// </summary>
        internal void SetDataSource(int rowIndex, object value)
        {
            _dataSource = value;

            if (OwnsEditingSearchList(rowIndex))
            {
                EditingSearchList.DataSource = value;
            }
        }
        internal void SetSelectedValue(int rowIndex, object value)
        {
            _selectedValue = value;

            if (OwnsEditingSearchList(rowIndex))
            {
                EditingSearchList.SelectedValue = value;
            }
        }
        internal void SetSelectedItem(int rowIndex, object value)
        {
            _selectedItem = value;

            if (OwnsEditingSearchList(rowIndex))
            {
                EditingSearchList.SelectedItem = value;
            }
        }

        internal void SetSelectedIndex(int rowIndex, int value)
        {
            _selectedIndex = value;

            if (OwnsEditingSearchList(rowIndex))
            {
                EditingSearchList.SelectedIndex = value;
            }
        }
        internal void SetDisPlayMember(int rowIndex, string value)
        {
            _displayMember = value;

            if (OwnsEditingSearchList(rowIndex))
            {
                EditingSearchList.DisplayMember = value;
            }
        }
        internal void SetValueMember(int rowIndex, string value)
        {
            _valueMember = value;

            if (OwnsEditingSearchList(rowIndex))
            {
                EditingSearchList.ValueMember = value;
            }
        }
        #endregion
        public DataGridViewSearchListCell()
        {
            // Every new cell disposes the thread's bitmap and replaces it with a fresh 100x22 one.
            // The painting control is created only once per thread, or again after it has been
            // disposed.
            renderingBitmap?.Dispose();
            renderingBitmap = new Bitmap(DefaultRenderingBitmapWidth, DefaultRenderingBitmapHeight);
            if (paintingComboboxList == null || paintingComboboxList.IsDisposed)
            {
                paintingComboboxList = new UCComboboxEx.UCComboboxList();
                paintingComboboxList.Radius = 1;
                paintingComboboxList.DropDownStyle = UCDrapItem.UIDropDownStyle.DropDownList;
            }
            this._dataSource = null;
            _displayMember = DefaultDisplayMember;
            _valueMember = DefaultValueMember;
        }

        #region 重写方法
        /// <summary>
        /// Falls back to string whenever the base reports no value type.
        /// </summary>
        [ComVisible(false)]
        public override Type ValueType
        {
            get
            {
                return base.ValueType ?? defaultValueType;
            }
        }
        /// <summary>
        /// New rows start with an empty string rather than null. That string matches no key in
        /// GetFormattedValue, so the row shows empty text.
        /// </summary>
        [ComVisible(false)]
        public override object DefaultNewRowValue => "";
        /// <summary>
        /// Copies the binding through the public setters. The clone has no grid and RowIndex -1, so
        /// OwnsEditingSearchList returns false and OnCommonChange does nothing. SelectedValue,
        /// SelectedIndex and SelectedItem are not copied and keep their defaults.
        /// </summary>
        public override object Clone()
        {
            DataGridViewSearchListCell clone = base.Clone() as DataGridViewSearchListCell;
            if (clone != null)
            {
                clone.DataSource = DataSource;
                clone.DisplayMember = DisplayMember;
                clone.ValueMember = ValueMember;
            }
            return clone;
        }

        /// <summary>
        /// Throws when the cell has no grid or the grid has no editing control. The list's cache is
        /// cleared while the control is still attached, and only then does the base detach it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DetachEditingControl()
        {
            DataGridView dataGridView = DataGridView;
            if (dataGridView == null || dataGridView.EditingControl == null)
            {
                throw new InvalidOperationException("Cell is detached or its grid has no editing control.");
            }
            var editingList = dataGridView.EditingControl as UCComboboxList;
            if (editingList != null&&editingList==dataGridView.EditingControl)
            {
                editingList.ClearControlCache();
            }
            base.DetachEditingControl();
        }

        private Rectangle GetAdjustedEditingControlBounds(Rectangle editingControlBounds, DataGridViewCellStyle cellStyle)
        {
            if (cellStyle.Font.Height + 3 < editingControlBounds.Height)
            {
                switch (cellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.MiddleLeft:
                    case DataGridViewContentAlignment.MiddleCenter:
                    case DataGridViewContentAlignment.MiddleRight:
                        break;
                    case DataGridViewContentAlignment.BottomLeft:
                    case DataGridViewContentAlignment.BottomCenter:
                        break;
                }
            }

            return editingControlBounds;
        }

        /// <summary>
        /// Moves the base error-icon rectangle by 16 pixels: left in left-to-right layout, right in
        /// right-to-left. For example, a base X of 80 becomes 64 in left-to-right layout.
        /// </summary>
        [ComVisible(false)]
        protected override Rectangle GetErrorIconBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            Rectangle iconBounds = base.GetErrorIconBounds(graphics, cellStyle, rowIndex);
            if (this.DataGridView.RightToLeft == RightToLeft.Yes)
            {
                iconBounds.X = iconBounds.Left + 16;
            }
            else
            {
                iconBounds.X = iconBounds.Left - 16;
            }
            return iconBounds;
        }
        [ComVisible(false)]
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            try
            {
                // The key is matched by string form, so an int 1 matches an item whose Key is "1".
                // If DataSource is not a non-empty IList, or nothing matches, the value's string
                // form is returned. A matched item with a null display value gives "".
                object formattedstring = value?.ToString();
                // With value 2 and the items {Key=1,Value="A"} and {Key=2,Value="B"}, the result
                // is "B". With value 3 the loop finds nothing and the result is "3".
                if (value != null && DataSource != null)
                {
                    IList list = DataSource as IList;
                    if (list != null && list.Count > 0)
                    {
                        // Properties are looked up on the first item's type and then read from
                        // every item in the list.
                        Type type=list[0].GetType();
                        foreach (var item in list)
                        {
                            System.Reflection.PropertyInfo pi = type.GetProperty(ValueMember);
                            if (pi != null)
                            {
                                var val=pi.GetValue(item)?.ToString();
                                if (val==value?.ToString())
                                {
                                    // If the key matches but DisplayMember names no property, the
                                    // loop keeps going and the value's own string stays the
                                    // result.
                                    PropertyInfo pinfo = type.GetProperty(DisplayMember);
                                    if (pinfo != null)
                                    {
                                        formattedstring = pinfo.GetValue(item)?.ToString()??"";
                                        break;
                                    }
                                }
                            }

                        }

                    }
                }
                return formattedstring;
            }
            catch (Exception E)
            {
                throw E;
            }

        }

        /// <summary>
        /// 把编辑后的显示文字换回对应项的ValueMember值；文字为空时清空，没有匹配项时保留原值
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Both properties are looked up on the first item's type. The first item whose display
            // text equals the edited text wins, so duplicate display texts map to the earlier
            // item's key.
            IList list = DataSource as IList;
            if (formattedValue != null && list != null && list.Count > 0)
            {
                Type type = list[0].GetType();
                PropertyInfo pv = type.GetProperty(ValueMember);
                PropertyInfo pd = type.GetProperty(DisplayMember);
                foreach (var item in list)
                {
                    if (pv != null && pd != null && pd.GetValue(item)?.ToString() == formattedValue.ToString())
                    {
                        return pv.GetValue(item);
                    }
                }
            }
            // Reached when nothing matched or there is no list. Null, a non-string value or "" is
            // returned as given, so "" clears the cell. Any other text keeps the current Value;
            // for example, "Z" with no item displayed as "Z" leaves the cell unchanged.
            return string.IsNullOrEmpty(formattedValue as string) ? formattedValue : Value;
        }

        /// <summary>
        /// Without a grid the size is (-1, -1). When the width is unconstrained (0), 24 pixels are
        /// added to the base width, so 60 becomes 84. A constrained width keeps the base result.
        /// </summary>
        [ComVisible(false)]
        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            if (this.DataGridView == null)
            {
                return new Size(-1, -1);
            }
            Size preferredSize = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
            if (constraintSize.Width == 0)
            {
                preferredSize.Width += 24;
            }
            return preferredSize;
        }

        [ComVisible(false)]
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Base runs first so the grid has created and styled the editing control before it is
            // bound. Members are applied only when there is a DataSource. A non-string initial
            // value clears the text. The combo-box base only sets up a ComboBox editor.
            if (!(DataGridView.EditingControl is UCComboboxList))
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            }
            UCComboboxList ctl = DataGridView.EditingControl as UCComboboxList;
            if (ctl != null)
            {
                // DataSource is assigned even when it is null, so a list left on the control by
                // another cell is replaced. The members are applied only after a list is bound.
                ctl.DataSource = DataSource;
                if (DataSource != null)
                {
                    ctl.DisplayMember = DisplayMember;
                    ctl.ValueMember = ValueMember;
                }
                string initialText = initialFormattedValue as string;
                if (initialText == null)
                {
                    ctl.Text = string.Empty;
                    return;
                }
                ctl.Text = initialText;
            }
        }
        [ComVisible(false)]
        protected override void Paint(
            Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds,
            int rowIndex,
            DataGridViewElementStates cellState,
            object value,
            object formattedValue,
            string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            try
            {
                // A cell that is not in a grid paints nothing.
                if (DataGridView == null)
                {
                    return;
                }

                // First paint the borders and background of the cell.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                    value, formattedValue, errorText, cellStyle,
                    advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));

                // The cell counts as editing only when it is the current cell and the grid has an
                // editing control. In that case only the base background and borders are painted,
                // and the live control shows the content.
                Point currentCell = DataGridView.CurrentCellAddress;
                bool currentCellOnThisCellPosition = (currentCell.X == ColumnIndex && currentCell.Y == rowIndex);
                bool cellCurrentlyInEditMode = currentCellOnThisCellPosition && DataGridView.EditingControl != null;

                // If the cell is in editing mode, there is nothing else to paint
                if (!cellCurrentlyInEditMode)
                {
                    if (PartPainted(paintParts, DataGridViewPaintParts.ContentForeground))
                    {
                        // Paint the potential DropDown button and the potential error icon on top of the selection backcolor
                        Rectangle borderWidths = BorderWidths(advancedBorderStyle);
                        // The content area is the cell bounds minus the borders. For example, a
                        // 100x22 cell with only a 1-pixel right border and a 1-pixel bottom border
                        // gives 99x21.
                        Rectangle valBounds = cellBounds;
                        valBounds.Offset(borderWidths.X, borderWidths.Y);
                        valBounds.Width -= borderWidths.Right;
                        valBounds.Height -= borderWidths.Bottom;
                        // If the cell has insets, adjust the valBounds.
                        if (cellStyle.Padding != Padding.Empty)
                        {
                            // In right-to-left layout, the right padding becomes the horizontal
                            // offset. Either way the width shrinks by both sides, so left 2 and
                            // right 4 remove 6 pixels.
                            if (DataGridView.RightToLeft == RightToLeft.Yes)
                            {
                                valBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                            }
                            else
                            {
                                valBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                            }
                            valBounds.Width -= cellStyle.Padding.Horizontal;
                            valBounds.Height -= cellStyle.Padding.Vertical;
                        }

                        bool cellSelected = (cellState & DataGridViewElementStates.Selected) != 0;

                        // The shared bitmap only grows here, to the current content size, so it
                        // can be larger than the area drawn. Only srcRect is copied out of it.
                        if (renderingBitmap.Width < valBounds.Width || renderingBitmap.Height < valBounds.Height)
                        {
                            renderingBitmap.Dispose();
                            renderingBitmap = new Bitmap(valBounds.Width, valBounds.Height);
                        }

                        // The control is parented to the grid when it has no parent or its parent
                        // is hidden. It is then placed above the top edge, at y = -(height) - 100,
                        // which is -121 for a 21-pixel content area.
                        if (paintingComboboxList.Parent == null || !paintingComboboxList.Parent.Visible)
                        {
                            paintingComboboxList.Parent = DataGridView;
                        }

                        paintingComboboxList.Width = valBounds.Width;
                        paintingComboboxList.Location = new Point(0, -valBounds.Height - DefaultRenderingBitmapWidth);
                        // A non-string formatted value gives null text.
                        paintingComboboxList.Text = formattedValue as string;
                        Color displayColor;
                        // The selection color is used only when the selection background is being
                        // painted and the cell is selected.
                        if (PartPainted(paintParts, DataGridViewPaintParts.SelectionBackground) && cellSelected)
                        {
                            displayColor = cellStyle.SelectionBackColor;
                        }
                        else
                        {
                            displayColor = cellStyle.BackColor;
                        }
                        // When the Background part is not painted, BackColor is left as it is, so
                        // the shared control keeps the color of the last cell that set it.
                        if (PartPainted(paintParts, DataGridViewPaintParts.Background))
                        {
                            if (displayColor.A < 255)
                            {
                                /* Unlike DataGridViewTextBoxCell's Cell DisplayStyle mechanism, We do not use a composited Graphics object
                                   to draw semi-transparent backgrounds because the editing control that renders the text is a separate window.
                                   If the user scrolls horizontally, the transparent parts of it do not update cleanly. Therefore, for the
                                   editing control, we are enforcing opaque rendering.*/
                                displayColor = Color.FromArgb(255, displayColor);
                            }
                            paintingComboboxList.BackColor = displayColor;
                        }

                        Rectangle srcRect = new Rectangle(0, 0, valBounds.Width, valBounds.Height);
                        // Drawing is skipped when the borders and padding leave no width or no
                        // height.
                        if (srcRect.Width > 0 && srcRect.Height > 0)
                        {
                            // Paint the editing control on a bitmap and then draw the bitmap.
                            paintingComboboxList.DrawToBitmap(renderingBitmap, srcRect);
                            // Child controls are drawn onto the same bitmap at their own bounds,
                            // after the parent.
                            foreach (Control child in paintingComboboxList.Controls)
                            {
                                child.DrawToBitmap(renderingBitmap, child.Bounds);
                            }
                            graphics.DrawImage(renderingBitmap, new Rectangle(valBounds.Location, valBounds.Size), srcRect, GraphicsUnit.Pixel);
                        }
                    }
                    // The error icon is painted last, so it sits on top of the rendered control.
                    if (PartPainted(paintParts, DataGridViewPaintParts.ErrorIcon))
                    {
                        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                            value, formattedValue, errorText, cellStyle,
                            advancedBorderStyle, DataGridViewPaintParts.ErrorIcon);
                    }
                }
            }catch(Exception)
            {
                
            }
        }

        /// <summary>
        /// True when any bit of paintPart is set in paintParts.
        /// </summary>
        private static bool PartPainted(DataGridViewPaintParts paintParts, DataGridViewPaintParts paintPart)
        {
            return (paintParts & paintPart) != 0;
        }
        /// <summary>
        /// PositionEditingPanel sizes and places the grid's editing panel and returns the bounds
        /// for the control. The control then receives the adjusted bounds as its location and size.
        /// </summary>
        [ComVisible(false)]
        public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            Rectangle editingControlBounds;
            try
            {
                editingControlBounds = PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
            }
            catch (NotImplementedException)
            {
                // Mono's grid has no editing panel; the editing control sits on the cell itself.
                editingControlBounds = cellBounds;
            }
            editingControlBounds = GetAdjustedEditingControlBounds(editingControlBounds, cellStyle);
            DataGridView.EditingControl.Location = new Point(editingControlBounds.X, editingControlBounds.Y);
            DataGridView.EditingControl.Size = new Size(editingControlBounds.Width, editingControlBounds.Height);
        }
        public override string ToString()
        {
            return "DataGridViewSearchListCell { ColumnIndex=" +
                ColumnIndex.ToString(System.Globalization.CultureInfo.CurrentCulture) +
                ", RowIndex=" + RowIndex.ToString(System.Globalization.CultureInfo.CurrentCulture) + " }";
        }
        #endregion

        #region 方法 Group
        /// <summary>
        /// Redraws after a property change. RowIndex -1, as for a shared cell or a column template,
        /// invalidates the whole column; otherwise the grid re-reads this cell's value. Nothing
        /// happens without a live grid, as during Clone.
        /// </summary>
        private void OnCommonChange()
        {
            if (DataGridView != null && !DataGridView.IsDisposed && !DataGridView.Disposing)
            {
                if (RowIndex == -1)
                {
                    DataGridView.InvalidateColumn(ColumnIndex);
                }
                else
                {
                    DataGridView.UpdateCellValue(ColumnIndex, RowIndex);
                }
            }
        }
        /// <summary>
        /// Null when the grid is not editing or its editing control is of another type. The Set
        /// methods call OwnsEditingSearchList before using this property.
        /// </summary>
        private DataGridViewSearchListCellEditingControl EditingSearchList
        {
            get { return DataGridView.EditingControl as DataGridViewSearchListCellEditingControl; }
        }

        /// <summary>
        /// True only when the grid's editing control is a DataGridViewSearchListCellEditingControl
        /// editing rowIndex. The column is not compared, and rowIndex -1 or a missing grid gives
        /// false.
        /// </summary>
        private bool OwnsEditingSearchList(int rowIndex)
        {
            if (rowIndex == -1 || DataGridView == null)
            {
                return false;
            }

            DataGridViewSearchListCellEditingControl ctl = DataGridView.EditingControl as DataGridViewSearchListCellEditingControl;
            return ctl != null && rowIndex == ctl.EditingControlRowIndex;
        }
        #endregion

        public override Type EditType
        {
            get { return defaultEditType; }
        }
    }
}
