using System.Collections.Generic;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 控件数据状态：记录各字段的初始值与修改值，判断数据是否被修改
    /// </summary>
    public class VpDataState
    {
        private readonly Dictionary<string, string> _initValues = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _modifyValues = new Dictionary<string, string>();

        /// <summary>
        /// 记录字段初始值
        /// </summary>
        public void AddInitValue(string name, string value)
        {
            _initValues[name] = value;
            _modifyValues.Remove(name);
        }

        /// <summary>
        /// 记录字段修改后的值
        /// </summary>
        public void AddModifyValue(string name, string value)
        {
            _modifyValues[name] = value;
        }

        /// <summary>
        /// 是否有字段与初始值不同
        /// </summary>
        public bool VpState
        {
            get
            {
                foreach (var pair in _modifyValues)
                {
                    string init;
                    _initValues.TryGetValue(pair.Key, out init);
                    if ((init ?? "") != (pair.Value ?? ""))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
