namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 控件的鼠标状态
    /// </summary>
    public enum EnumControlState
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default,
        /// <summary>
        /// 鼠标悬停高亮
        /// </summary>
        HeightLight,
        /// <summary>
        /// 按下
        /// </summary>
        Focused
    }
}
