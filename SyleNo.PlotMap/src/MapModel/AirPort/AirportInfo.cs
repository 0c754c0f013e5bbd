/*
 * Describes an airport for the map, extending the shared airport model with a fixed GIS extent, a
 * precise point, and two map layers: the four-letter-name layer and the point-shape layer. The
 * selection flags are marked JsonIgnore, so they stay local and are never serialized. The point
 * and the two layers are serialized under their camel-case JSON names. Saving reads the ApiName
 * attribute from the saved object's runtime type and sends the object as an update to the resolved
 * save endpoint.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.PlotMap.MapModel.AirSpace;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// SaveData looks up this ApiName attribute when an AirportInfo is saved, so its SaveApiName
    /// decides the endpoint.
    /// </summary>
    [Description("机场信息")]
    [SyleNo.Common.ApiName(DefaultApiName = "AirportInfo", SaveApiName = "AirportInfo", ReadApiName = "AirportInfo", DeleteApiName = "AirportInfo", PrimaryKey = "airportId")]
    public class AirportInfo : SyleNo.Model.Airport, SyleNo.Model.ITransponderCode
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        [JsonIgnore]
        public bool ColSelect { get; set; } = false;

        /// <summary>
        /// 能否选中
        /// </summary>
        [JsonIgnore]
        public bool CanColSelect { get; set; }


        /// <summary>
        /// 机场类别
        /// </summary>
        [JsonIgnore]
        public SyleNo.Model.ExtentType Extent => SyleNo.Model.ExtentType.GIS;

        /// <summary>
        /// 机场精确坐标
        /// </summary>
        [JsonProperty("airspacePointInfo")]
        public AirSpacePointInfo AirSpacePointInfo { get; set; }

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// The two fields are null until a layer is assigned or deserialized, and the getters then
        /// return null as well.
        /// </summary>
        private BaseLayer _NameLayer;
        private BaseLayer _LocationLayer;

        [Description("四字名图层")]
        [JsonProperty("nameLayer")]
        public BaseLayer NameLayer
        {
            get
            {
                if (_NameLayer == null)
                    return null;
                return _NameLayer;
            }
            set
            {
                _NameLayer = value;
            }
        }

        [Description("点状形状图层")]
        [JsonProperty("locationLayer")]
        public BaseLayer LocationLayer
        {
            get
            {
                if (_LocationLayer == null)
                    return null;
                return _LocationLayer;
            }
            set
            {
                _LocationLayer = value;
            }
        }

        #region 实现接口
        public override SyleNo.Common.Model.BaseResultEnt SaveData<T>(T obj)
        {
            // Passing true also finds an ApiName declared on a base class of the object's type.
            var attributes = obj.GetType().GetCustomAttributes(typeof(SyleNo.Common.ApiNameAttribute), true);
            if (attributes.Length > 0)
            {
                // When several ApiName attributes are found, only the first is used.
                var apiNameAttribute = attributes[0] as SyleNo.Common.ApiNameAttribute;
                // SaveApiName is used unless it is null, in which case DefaultApiName is used
                // instead. If obj is not an AirportInfo, the cast yields null.
                return SyleNo.Common.Http.HttpResponse<AirportInfo>.Update(SyleNo.Common.Common.Helper.ApiNameHelper.GetSaveApiName(apiNameAttribute.SaveApiName ?? apiNameAttribute.DefaultApiName), obj as AirportInfo);
            }
            // A type with no ApiName attribute yields null, so callers must handle a null result.
            return null;
        }
        #endregion
    }
}
