/*
 * Static helpers that fill WinForms ComboBox controls from IBaseDal collections or enum pairs,
 * then select, read or size them. They fill a control in one of two ways: by binding a DataSource
 * with display and value member names, or by appending ComboBoxItem wrappers to Items. Each binder
 * then either selects the first entry or clears the selection. DataSource-bound controls are
 * matched back through SelectedValue by SetComboBoxValue, while wrapper-filled controls are
 * searched by SetComboBoxItem<TModel>; both clear the selection to -1 when there is nothing to
 * select. ComboxDropBackColor and ComboxImage attach drop-down and owner-draw behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.MyControl.Controls;
using ComboBoxItem = SyleNo.MyControl.Controls.ComboBoxItem;

namespace SyleNo.MyControl.Common.Helper
{
    public static class VpComboBoxHelper
    {
        /// <summary>
        /// 绑定表数据
        /// </summary>
        public static void BindingComboBox<TModel>(ComboBox comboBox, IEnumerable<TModel> source, string filed = "Value", string value = "Key", bool isDefautValue = false, TModel nullModel = default(TModel), bool isOrder = true) where TModel : IBaseDal
        {
            // Any exception during binding or selection goes to
            // ExceptionHelper.Intance.FailOperation instead of reaching the caller.
            try
            {
                // A null source becomes an empty list, so the control still gets a DataSource and
                // ends with no selection.
                if (source == null)
                {
                    source = new List<TModel>();
                }
                var list = source.ToList();
                // nullModel is an extra entry from the caller; when isOrder is true it is sorted
                // in with the others rather than kept last.
                if (nullModel != null)
                {
                    list.Add(nullModel);
                }
                if (isOrder)
                {
                    // Entries are sorted by Value, and a null Value counts as an empty string, so
                    // it sorts before "A" and "B".
                    list = list.OrderBy(o => o.Value ?? "").ThenBy(o => (o.Value ?? "").Length).ToList();
                }
                // DisplayMember and ValueMember must name properties of TModel; the defaults show
                // Value and return Key as SelectedValue.
                comboBox.DataSource = list;
                comboBox.DisplayMember = filed;
                comboBox.ValueMember = value;
                // The count check uses source, not list, so an empty source plus a nullModel still
                // ends with no selection even though the list holds one entry.
                if (isDefautValue && source != null && source.Count() > 0)
                {
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    comboBox.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {

                ExceptionHelper.Intance.FailOperation(ex);
            }
        }

        /// <summary>
        ///绑定表数据
        /// </summary>
        public static void BindingComboBoxNormol(ComboBox comboBox, IEnumerable<object> source, string filed = "Value", string value = "Key", bool isDefautValue = false)
        {
            // Same binding as BindingComboBox, but the source is used as given: there is no null
            // replacement, no extra entry and no sorting.
            try
            {
                comboBox.DataSource = source;
                comboBox.DisplayMember = filed;
                comboBox.ValueMember = value;
                // Index 0 is chosen only when the caller asks for it and the source has at least
                // one element; otherwise the selection is cleared.
                if (isDefautValue && source != null && source.Count() > 0)
                {
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    comboBox.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {

                ExceptionHelper.Intance.FailOperation(ex);
            }
        }

        /// <summary>
        /// 绑定items
        /// </summary>
        public static void BindingComboBoxItems<TModel>(ComboBox comboBox, IEnumerable<TModel> source, bool isDefautValue = false, TModel nullModel = default(TModel), bool isOrder = true) where TModel : IBaseDal
        {
            // Items are appended to comboBox.Items, not replaced, so calling this twice on one
            // control adds every entry twice.
            try
            {
                // A null source is not replaced here as it is in BindingComboBox; ToList throws,
                // and the catch below handles it.
                var list = source.ToList();
                if (nullModel != null)
                {
                    list.Add(nullModel);
                }
                if (isOrder)
                {
                    list = list.OrderBy(o => o.Value ?? "").ThenBy(o => (o.Value ?? "").Length).ToList();
                }
                foreach (var item in list)
                {
                    // Each entry is wrapped in a ComboBoxItem built from its Value, its Key and
                    // the model object, which is the form SetComboBoxItem<TModel> searches for.
                    ComboBoxItem box = new ComboBoxItem(item.Value, item.Key, item);
                    comboBox.Items.Add(box);
                }
                if (isDefautValue && source != null && source.Count() > 0)
                {
                    comboBox.SelectedIndex = 0;
                }
                else
                {
                    comboBox.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Intance.FailOperation(ex);
            }
        }
        /// <summary>
        /// Binds the pairs from EnumHelper.EnumListDic&lt;TModel&gt; as a DataSource, showing each
        /// Value and returning each Key as SelectedValue.
        /// </summary>
        public static void BindingEnum<TModel>(ComboBox comboBox, bool isDefautValue = false)
        {
            List<KeyValuePair<string, object>> dataSource = EnumHelper.EnumListDic<TModel>("", "").ToList();
            comboBox.DataSource = dataSource;
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
            if (isDefautValue)
            {
                comboBox.SelectedIndex = 0;
            }
            else
            {
                comboBox.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// Item-based counterpart of BindingEnum: each pair becomes a ComboBoxItem with the pair's
        /// Value text and Key, appended after any items already present.
        /// </summary>
        public static void BindingEnumItems<TModel>(ComboBox comboBox, bool isDefautValue = false)
        {
            foreach (var pair in EnumHelper.EnumListDic<TModel>("", "").ToList())
            {
                ComboBoxItem box = new ComboBoxItem(pair.Value.ToString(), pair.Key, pair);
                comboBox.Items.Add(box);
            }
            if (isDefautValue)
            {
                comboBox.SelectedIndex = 0;
            }
            else
            {
                comboBox.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// Selects the given wrapper, which should be one of the control's items; a null wrapper
        /// clears the selection.
        /// </summary>
        public static void SetComboBoxItem(ComboBox vpCombo, ComboBoxItem boxItem)
        {
            if (boxItem != null)
            {
                vpCombo.SelectedItem = boxItem;
            }
            else
            {
                vpCombo.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        public static void SetComboBoxItem<TModel>(ComboBox vpCombo, TModel value)
        {
            // A null value clears the selection at once; otherwise the ComboBoxItem wrappers are
            // searched, and if none matches, control falls through to the -1 at the end.
            if (value == null)
            {
                vpCombo.SelectedIndex = -1;
                return;
            }
            else if (typeof(IBaseDal).IsAssignableFrom(value.GetType()))
            {
                // IBaseDal values are matched by comparing Keys with ==, not by instance; OfType
                // skips any item that is not a ComboBoxItem.
                var selectItem = vpCombo.Items.OfType<ComboBoxItem>().ToList().Where(w => (w.SelectData as IBaseDal)?.Key == (value as IBaseDal)?.Key).FirstOrDefault();
                if (selectItem != null)
                {
                    vpCombo.SelectedItem = selectItem;
                    return;
                }
            }
            else
            {
                // Other values are compared with SelectData.Equals(value), so the value must equal
                // the stored object itself, not its Key or text.
                var selectItem = vpCombo.Items.OfType<ComboBoxItem>().ToList().Where(w => w.SelectData.Equals(value)).FirstOrDefault();
                if (selectItem != null)
                {
                    vpCombo.SelectedItem = selectItem;
                    return;
                }
            }
            // Reached only when no wrapper matched.
            vpCombo.SelectedIndex = -1;
        }
        /// <summary>
        /// Selection goes through SelectedValue, which is matched against the ValueMember set by
        /// the DataSource binders; a null value clears the selection instead.
        /// </summary>
        public static void SetComboBoxValue<TModel>(ComboBox vpCombo, TModel value)
        {
            if (value == null)
            {
                vpCombo.SelectedIndex = -1;
                return;
            }
            vpCombo.SelectedValue = value;
        }
        /// <summary>
        /// Text is set only when the control has items; an empty control has its selection cleared
        /// instead.
        /// </summary>
        public static void SetComboBoxText(ComboBox vpCombo, string text)
        {
            if (vpCombo.Items?.Count > 0)
            {
                vpCombo.Text = text;
            }
            else
            {
                vpCombo.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// An IBaseDal is selected by its Key and anything else by its ToString() text; null is not
        /// an IBaseDal, so it takes the else branch and becomes "".
        /// </summary>
        public static void SetComboBoxValue(ComboBox vpCombo, object baseDal)
        {
            if (baseDal is IBaseDal)
            {
                vpCombo.SelectedValue = baseDal == null ? "" : (baseDal as IBaseDal).Key;
            }
            else
            {
                vpCombo.SelectedValue = (baseDal?.ToString()) ?? "";
            }
        }
        /// <summary>
        /// The first entry is selected only if there is one; an empty control is left unchanged.
        /// </summary>
        public static void SetDeafault(VpComboBox vpCombo)
        {
            if (vpCombo.Items?.Count > 0)
            {
                vpCombo.SelectedIndex = 0;
            }
        }
        public static object GetComboBoxValue(ComboBox Combo)
        {
            return Combo.SelectedValue;
        }
        public static object GetComboBoxValue(VpComboBox vpCombo)
        {
            return vpCombo.ToString();
        }
        public static object GetComboBoxText(VpComboBox vpCombo)
        {
            return vpCombo.Text;
        }
        public static object GetComboBoxText(ComboBox Combox)
        {
            return Combox.Text;
        }
        public static object GetComboBoxItem(VpComboBox vpCombo)
        {
            return vpCombo.SelectedItem;
        }
        /// <summary>
        /// 获取items最大值
        /// </summary>
        public static int GetMaxItemsWidth(ComboBox Combox)
        {
            // Returns the width of the widest item text plus a 15-pixel margin, but never less
            // than the control's current width.
            int maxWitdh = 0;
            Graphics g = Combox.CreateGraphics();
            if (Combox.Items?.Count > 0)
            {
                foreach (var item in Combox.Items)
                {
                    string itemText = "";
                    // DataSource-bound IBaseDal models are measured by their Value; any other item
                    // is measured by Convert.ToString.
                    var t = item as IBaseDal;
                    if (t != null)
                    {
                        itemText = t.Value;
                    }
                    else
                    {
                        itemText = Convert.ToString(item);
                    }
                    SizeF sizeF = g.MeasureString(itemText, Combox.Font);
                    if (sizeF.Width > maxWitdh)
                    {
                        // Widths are truncated to int, e.g. 87.6 becomes 87.
                        maxWitdh = (int)sizeF.Width;
                    }
                }
            }
            // Example: a widest item of 87 on a 90-pixel control gives 102, since 90 < 87 + 15; on
            // a 120-pixel control the result stays 120.
            return (Combox.Width < maxWitdh + 15) ? maxWitdh + 15 : Combox.Width;
        }
        /// <summary>
        /// 设置下拉框背景颜色
        /// </summary>
        public static void ComboxDropBackColor(this ComboBox comboBox, Color backColor)
        {
            // Each call adds another DropDown handler; the handler sets the combo box's own
            // BackColor and Width, so both stay changed after the list closes.
            comboBox.DropDown += new System.EventHandler(
                (s, e) =>
                {
                    (s as ListControl).BackColor = backColor;
                    int width = GetMaxItemsWidth(s as ComboBox);
                    (s as ListControl).Width = width;
                });
        }
        /// <summary>
        /// 修改下拉框为图片
        /// </summary>
        public static void ComboxImage<TModel>(object sender, DrawItemEventArgs e) where TModel : IBaseDal
        {
            // DrawItem handler: the background is painted first for every call, including the edit
            // area where Index is -1, and only real items go on to draw an image or text.
            ComboBox cbo = sender as ComboBox;
            // Selected rows get a vertical gradient fill with a border, other rows a flat fill.
            if ((e.State & DrawItemState.Selected) != 0)
            {
                LinearGradientBrush brush = new LinearGradientBrush(e.Bounds,
                                                                    Color.FromArgb(255, 251, 237),
                                                                    Color.FromArgb(255, 236, 181),
                                                                    LinearGradientMode.Vertical);

                Rectangle rect = new Rectangle(2,
                                               e.Bounds.Y,
                                               e.Bounds.Width,
                                               e.Bounds.Height);

                e.Graphics.FillRectangle(brush, rect);
                Pen pen = new Pen(Color.FromArgb(229, 195, 101));

                e.Graphics.DrawRectangle(pen, rect);
            }
            else
            {
                SolidBrush brush = new SolidBrush(Color.FromArgb(217, 223, 230));
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            if (e.Index == -1)
            {
                return;
            }
            // Each item must itself implement IBaseDal; otherwise this cast throws
            // InvalidCastException.
            IBaseDal value = (IBaseDal)cbo.Items[e.Index];
            // The image is looked up by the item's Value; when GetBitmap returns null, the item's
            // Key is drawn as text instead, vertically centred in the skin's theme font.
            Image image = ImageHelper.GetBitmap(value.Value);
            if (image != null)
            {
                // The image keeps its own width but is stretched to the row height.
                var rectImage = new Rectangle(2,
                                              e.Bounds.Y, image.Width,
                                              e.Bounds.Height);
                e.Graphics.DrawImage(image, rectImage);
            }
            else
            {
                StringFormat stringFormat = new StringFormat();
                stringFormat.LineAlignment = StringAlignment.Center;
                var rect = new Rectangle(2,
                                        e.Bounds.Y,
                                        e.Bounds.Width,
                                        e.Bounds.Height);
                e.Graphics.DrawString(value.Key, SkinManager.CurrentSkin.ThemeFont, Brushes.Black, rect, stringFormat);
            }
        }
    }
}
