namespace SyleNo.MyControl.Common.Enums
{
    /// <summary>
    /// 窗体可拖动改变大小的方式
    /// </summary>
    public enum ResizeType
    {
        /// <summary>
        /// 不可改变大小
        /// </summary>
        None,
        /// <summary>
        /// 四边和四角均可拖动
        /// </summary>
        All
    }
}
