/*
 * Holds a macro command record keyed by MacrocmdId and named by MacrocmdName, and also acts as the
 * client for the records of one command group. GetDataList and RestoreData build the same small
 * JSON body from a group id and send it through the shared HTTP helpers: the read endpoint returns
 * the group's commands, and the restore endpoint restores them. Clone is a memberwise copy.
 */
using Newtonsoft.Json;
using System;
using SyleNo.Common;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 宏命令数据管理,用于设施故障指令
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "MacrocmdManager", SaveApiName = "MacrocmdManager", DeleteApiName = "MacrocmdManager", PrimaryKey = "macroCommandId")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MacrocmdManager : BaseDal, ICloneable
    {
        /// <summary>
        /// 关键值
        /// </summary>
        [JsonIgnore]
        public override string Key { get => MacrocmdId?.ToString(); }

        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public override string Value { get => MacrocmdName; }

        /// <summary>
        /// 宏命令数据表 命令分组编码 【id】
        /// </summary>
        [JsonProperty("macroCommandId")]
        public int? MacrocmdId { get; set; }

        /// <summary>
        /// 宏命令名称
        /// </summary>
        [JsonProperty("macroCommandName")]
        public string MacrocmdName { get; set; }

        /// <summary>
        /// 宏命令内容
        /// </summary>
        [JsonProperty("macroCommandComent")]
        public string CmdText { get; set; }

        /// <summary>
        /// 数据类型(0-雷达图模板 1-气象图模板 2-空域数据图层 3-其他数据)
        /// </summary>
        [JsonProperty("dataType")]
        public int? DataType { get; set; }

        /// <summary>
        /// 宏命令分组id
        /// </summary>
        [JsonProperty("macroCommandGroupId")]
        public int? MacrocommandGroupId { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [JsonProperty("description")]
        public string Remark { get; set; }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public BaseResultEnt GetDataList(string id)
        {
            // The endpoint path is resolved through ApiNameHelper from the "MacrocmdManager" name,
            // not hard-coded.
            string path = ApiNameHelper.GetReadApiName("MacrocmdManager");
            // The id is inserted as an unquoted JSON value, so it must already be a numeric
            // string. For example, "12" gives {"macroCommandGroupId":12}.
            string content = "{\"macroCommandGroupId\":" + id + "}";
            // The response is read as a list of MacrocmdManager items.
            return HttpResponse<MacrocmdManager>.GetList(path, content);
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The members declared in this class are strings and nullable ints, so the copy shares
            // no mutable state through them.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// 还原
        /// </summary>
        /// <returns></returns>
        public BaseResultEnt RestoreData(string id)
        {
            // The body is built the same way as in GetDataList, so the same numeric id rule
            // applies.
            string jsonStr = "{\"macroCommandGroupId\":" + id + "}";
            // The restore endpoint name is passed directly rather than resolved through
            // ApiNameHelper.
            return HttpSaveDataHelper.RestoreData<MacrocmdManager>("RestoreMacrocmdManager", jsonStr);
        }

    }
}
