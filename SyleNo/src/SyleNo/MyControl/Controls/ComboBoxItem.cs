/*
 * Holds a display text, a value string and an optional data object for one combo box entry; the
 * two-argument constructor leaves SelectData null.
 */
namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// ComboBox控件中储存的项
    /// </summary>
    public class ComboBoxItem
    {
        public ComboBoxItem(string text, string value) 
        {
            this.Text = text;
            this.Value = value;
        }


        public ComboBoxItem(string text, string value,object data)
        {
            this.SelectData = data;
            this.Text = text;
            this.Value = value;
        }

        public string Text { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// 树型结构的值
        /// </summary>
        public object SelectData { get; set; }
        /// <summary>
        /// Returns Text, so a list control with no display member set shows the entry's text.
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }

    }
}
