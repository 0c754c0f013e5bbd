using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using SyleNo.Common;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;

namespace SyleNo.PlotMap.MapModel.AirPort
{
  

    /// <summary>
    /// 灯属性
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("灯属性表")]
    public class LampAttributeInfo : MapCore.LightAttributeInfo, IBaseDal
    {
        #region ==实现接口BaseDal==

        /// <summary>
        /// 键
        /// </summary>
        [JsonIgnore]
        public string Key {
            // Null while LampAttributeId is unset, for example on a new record.
            get
            {
                return LampAttributeId?.ToString();
            }
        }

        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public string Value
        {
            get
            {
                // Same as Key. There is no separate display text.
                return LampAttributeId?.ToString();
            }
        }

        #endregion
        /// <summary>
        /// 灯属性id
        /// </summary>
        [Description("lampAttributeId")]
        [JsonProperty("lampAttributeId")]
        public int? LampAttributeId { get; set; }

        /// <summary>
        /// 灯id
        /// </summary>
        /// 
        [Description("lampId")]
        [JsonProperty("lampId")]
        public int? LampId { get; set; }
    
        /// <summary>
        /// 灯光朝向
        /// </summary>
        [Description("灯光朝向")]
        [JsonProperty("lightOrientation")]
        public float? LightOrientation { get {
                // Stored in the inherited non-nullable field, so the getter never returns null.
                return this.orientation;
             } set {
                // Setting null stores 0, so null and 0 cannot be told apart after a round trip.
                this.orientation = value.GetValueOrDefault();
            } }

        /// <summary>
        /// 灯光颜色
        /// </summary>
        [Description("灯光颜色")]
        [JsonProperty("lightColor")]
        public string LightColor {
            get
            {
                // Conversion is done by ColorHelper from the stored int. This includes the -1
                // stored for an empty colour.
                return ColorHelper.IntToStringColor(this.lightColor);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    // An empty or null colour string is stored as -1.
                    this.lightColor = -1;
                }
                else {
                    this.lightColor = ColorHelper.ColorToInt(value);
                }
            }
        }


        /// <summary>
        /// 灯顺序
        /// </summary>
        [Description("顺序")]
        [JsonProperty("seqNo")]
        public int SeqNo
        {
            // Pass-through to the inherited seq field, which sets the lamp's drawing order.
            get { return seq; }
            set { this.seq = value; }
        }
        /// <summary>
        /// 灯光闪烁
        /// </summary>
        [Description("灯光闪烁(0:否 1:是)")]
        [JsonProperty("lightFlashFlag")]
        public SyleNo.Common.Common.Enums.BoolType? LightFlashFlag {
            get {
                // Only 是 or No is ever returned, never null, even if null was assigned.
                return this.bFlash == true ? SyleNo.Common.Common.Enums.BoolType.是 : SyleNo.Common.Common.Enums.BoolType.No;
            }
            set {
                // The 是/No value is mapped to the inherited bool by the common conversion helper.
                this.bFlash =SyleNo.Common.Convert.ToBool(value);
            }
        }

        /// <summary>
        /// 闪烁频率
        /// </summary>
        [Description("闪烁频率")]
        [JsonProperty("flashFrequency")]
        public int? FlashFrequency {
            get {
                // Never null, because the inherited field is non-nullable.
                return this.Frequency;
            }
            set {
                // Setting null stores 0.
                this.Frequency = value.GetValueOrDefault();
            }
        }

        /// <summary>
        /// 属性类型
        /// </summary>
        [Description("属性类型(0:灯 1:灯类型)")]
        [JsonProperty("attributeType")]
        public LightType? AttributeType { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonIgnore]
        public SyleNo.Common.Common.Enums.StateType State { get; set; }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            // Every data-access member except Verify throws here, so this type cannot save or load
            // by itself.
            throw new NotImplementedException();
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        public virtual bool Verify(out string msg)
        {
            // Verify always passes with an empty message, unless a subclass overrides it.
            msg = "";
            return true;
        }
        /// <summary>
        /// 批量保存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }
    }
}
