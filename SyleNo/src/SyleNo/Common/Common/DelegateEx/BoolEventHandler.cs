using System;

namespace SyleNo.Common.Common.DelegateEx
{
    /// <summary>
    /// 返回是否继续的事件
    /// </summary>
    public delegate bool BoolEventHandler(object sender, EventArgs e);
}
