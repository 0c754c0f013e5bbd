/*
 * Defines the airport map data that concrete subclasses provide. It holds the airport the data
 * belongs to, its datum points, its layers, a standard height and a rotation angle, and declares
 * abstract hooks that subclasses fill in to fetch the data, build or extend a MapDefine, list
 * data, load layers and save them. Only airportNo, datumPoint and stdHeight of the members
 * declared here reach JSON output: the rest carry JsonIgnore or are excluded by
 * ShouldSerializeLayerInfos. SetAirport and AirportId share one field, and IsContainLayer reads
 * LayerInfos, which this class never fills itself.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MapCore;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>  
    /// 数据基类 
    /// </summary> 
    public abstract class BaseMapData : BaseDal
    {
        #region 字段
        /// <summary>
        /// This field is public and backs AirportId, so a write through either one is seen by both.
        /// </summary>
        public int? _airportId;
        #endregion

        #region 属性

        [JsonIgnore]
        public virtual AirportType AirportTypeInfo {
            get
            {
                // Every read throws unless a subclass overrides this property, so each concrete
                // data type has to supply its airport type.
                throw new System.Exception("未设置机场数据类型!");
            }
        }


        /// <summary>
        /// 机场ID
        /// </summary>
        [JsonIgnore]
        public int? AirportId
        {
            get { return _airportId; }
            set { _airportId = value; }
        }

        /// <summary>
        /// 机场名称
        /// </summary>
        [JsonIgnore]
        public string AirportName { get; set; }

        /// <summary>
        /// 机场编码
        /// </summary>
        [JsonProperty("airportNo")]
        public string AirportNo { get; set; }

        /// <summary>
        /// 基准点
        /// </summary>
        private List<BasePointInfo> _datumPoint;

        [JsonProperty("datumPoint")]
        public List<BasePointInfo> DatumPoint
        {
            get
            {
                if (_datumPoint == null)
                    return null;
                return _datumPoint;
            }
            set
            {
                _datumPoint = value;
            }
        }

        /// <summary>
        /// 图层
        /// </summary>
        [JsonProperty("LayerInfo")]
        public List<LayerInfo.LayerInfo> LayerInfos { get; set; }

        [JsonProperty("stdHeight")]
        public double? StandardHeight { get; set; }

        //不序列化
        public bool ShouldSerializeLayerInfos()
        {
            // Newtonsoft.Json calls ShouldSerialize plus the property name before it writes a
            // property. Returning false keeps LayerInfos out of every serialized document despite
            // its JsonProperty name, while deserialization can still fill it from "LayerInfo".
            return false;
        }

        /// <summary>
        /// 旋转角度
        /// </summary>
        [JsonIgnore]
        public double? RotateAngle { get; set; } = 0;
        #endregion

        #region 方法

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="url"></param>
        /// <param name="flag"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public abstract BaseMapData GetMapData(object obj, string url, out bool flag, out string msg);

        /// <summary>
        /// 获取MapDefine
        /// </summary>
        /// <returns></returns>
        public abstract MapDefine GetMapDefine();

        /// <summary>
        /// 添加为默认图层
        /// </summary>
        /// <returns></returns> 
        public virtual void SetDeafaultLayerInfo(IBaseMapShape sharp)
        {
        }

        /// <summary>
        /// 清除旋转角度
        /// </summary>
        public void ClearRotateAngle()
        {
            // This resets to 0, the value RotateAngle starts with, not to null.
            this.RotateAngle = 0;
        }

        /// <summary>
        /// 获取全部数据
        /// </summary>
        /// <returns></returns>
        public abstract Dictionary<string, IEnumerable<IBaseDal>> GetAllList();

        /// <summary>
        /// 追加图形
        /// </summary>
        /// <param name="mapDefine"></param>
        public abstract void AppendMapDefine(MapDefine mapDefine);

        /// <summary>
        /// 根据当前机场获取图层信息
        /// </summary>
        /// <returns></returns>
        public abstract List<LayerInfo.LayerInfo> GetLayerInfos(int airportid);

        /// <summary>
        /// 保存命令，先删除指定图层下所有数据，再添加
        /// </summary>
        /// <returns></returns>
        public abstract BaseResultEnt SaveLayersSwitch();


        /// <summary>
        /// 平移、缩放、旋转、等比例缩放图形
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="translationX">偏移量</param>
        /// <param name="translationY">偏移量</param>
        public virtual BaseResultEnt OperateMap(float? angle, double? translationX, double? translationY)
        {
            // The base version throws on every call, so a subclass that supports moving, scaling
            // or rotating must override it.
            throw new System.NullReferenceException("方法为空!");
        }

        /// <summary>
        /// 设置机场
        /// </summary>
        /// <param name="aiportId"></param>
        public virtual void SetAirport(int aiportId)
        {
            this.AirportId = aiportId;
        }

        /// <summary>
        /// 数据包含要素
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public virtual bool IsContainLayer(MapCore.LayerInfo layer)
        {
            // The result is true only when the layer is non-null, its LayerID is not -1,
            // LayerInfos is set, and one entry is marked IsDispaly with a matching LayerId. A null
            // LayerId counts as -100, so a displayed entry with no LayerId matches only a layer
            // whose LayerID is -100.
            var lays = this.LayerInfos;

            //要素集不包含，则不绘制
            if (layer != null && layer.LayerID != -1 && lays != null &&
                lays.Where(w => w.IsDispaly && (w.LayerId ?? -100) == layer.LayerID).Any())
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
