using System.Collections.Generic;
using SyleNo.Common.InterfaceDal;

namespace SyleNo.Common.Model
{
    /// <summary>
    /// 数据操作结果
    /// </summary>
    public class BaseResultEnt
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool ResultFlg { get; set; }

        /// <summary>
        /// 结果信息
        /// </summary>
        public string ResultMsg { get; set; }

        /// <summary>
        /// 单条数据
        /// </summary>
        public object ResultData { get; set; }

        /// <summary>
        /// 数据列表
        /// </summary>
        public IEnumerable<IBaseDal> ResultList { get; set; }
    }
}
