/*
 * Defines a layer record stored per airport and exchanged as JSON by opt-in attributes. Add
 * creates a new record marked for insertion, and GetDataList reads an airport's layers over HTTP.
 * IsDispaly stays local and drives visibility in BaseLayer.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Common.Http;

namespace SyleNo.PlotMap.MapModel.LayerInfo
{
    /// <summary>
    /// 图层
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "LayerInfo", PrimaryKey = "airportId",
        SaveApiName = "LayerInfo", DeleteApiName = "LayerInfo", ReadApiName = "LayerInfo", SaveListApiName = "BatchLayerInfo")]
    [JsonObject(MemberSerialization.OptIn)]
    public class LayerInfo : BaseLayer
    {
        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        [Description("顺序")]
        [JsonProperty("seqNo")]
        public int SeqNo { get; set; }

        [Description("是否显示图层")]
        [JsonIgnore]
        public bool IsDispaly { get; set; } = true;
        /// <summary>
        /// Newtonsoft's ShouldSerialize convention makes IsUse never written, though isUse can
        /// still be read in.
        /// </summary>
        public bool ShouldSerializeIsUse() => false;

        [Description("是否使用中")]
        [JsonProperty("isUse")]
        public bool? IsUse { get; set; } = false;

        [JsonProperty("layerType")]
        [Description("图层类型")]
        public LayerGroundTypeEnum LayerGroupType { get; set; } = LayerGroundTypeEnum.Normal;

        public override object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Builds a fresh record from the arguments alone; no fields of the current instance are
        /// copied.
        /// </summary>
        public virtual LayerInfo Add(int airportId, int seqNo)
        {
            return new LayerInfo()
            {
                SeqNo = seqNo,
                State = StateType.Add,
                AirportId = airportId,
            };
        }

        public override BaseResultEnt GetDataList<T>(IBaseDal obj)
        {
            // The filter body is built by concatenation, so Key "12" gives {"airportId":"12"}, the
            // id sent as a string.
            return HttpResponse<LayerInfo>.GetList(ApiNameHelper.GetReadApiName("LayerInfo"),
                "{\"airportId\":\"" + obj.Key + "\"}");

        }

        /// <summary>
        /// Redeclared so the opt-in serializer writes State under "state".
        /// </summary>
        [Description("修改状态")]
        [JsonProperty("state")]
        public override StateType State { get; set; } = StateType.Normal;
    }
}
