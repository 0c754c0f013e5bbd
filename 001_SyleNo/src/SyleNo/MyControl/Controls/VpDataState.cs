using System.Collections.Generic;
using System.Linq;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 控件数据状态：记录各字段的初始值与修改值
    /// </summary>
    public class VpDataState
    {
        /// <summary>
        /// 初始值
        /// </summary>
        private readonly Dictionary<string, string> _initValues = new Dictionary<string, string>();

        /// <summary>
        /// 修改值
        /// </summary>
        private readonly Dictionary<string, string> _modifyValues = new Dictionary<string, string>();

        /// <summary>
        /// 添加初始值
        /// </summary>
        public void AddInitValue(string name, string value)
        {
            _initValues[name] = value;
            _modifyValues.Remove(name);
        }

        /// <summary>
        /// 添加修改值
        /// </summary>
        public void AddModifyValue(string name, string value)
        {
            _modifyValues[name] = value;
        }

        /// <summary>
        /// 是否有字段的值与其初始值不同
        /// </summary>
        public bool VpState
        {
            get
            {
                return _modifyValues.Any(o =>
                {
                    string init;
                    _initValues.TryGetValue(o.Key, out init);
                    return (init ?? "") != (o.Value ?? "");
                });
            }
        }
    }
}
