namespace SyleNo.MyControl.Controls
{
    partial class VpLoading
    {
        #region Component Designer generated code

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // VpLoading
            // 
        }

        #endregion
    }
}
