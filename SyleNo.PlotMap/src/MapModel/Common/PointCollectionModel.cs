/*
 * Holds two PointInfo lists, one mapped from the JSON field airspacePointInfo and one from
 * pointInfo, and fetches them through the read API named PointCollection.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.AirPort;

namespace SyleNo.PlotMap.MapModel.Common
{
    /// <summary>
    /// 点集合模型
    /// </summary>
    [Serializable]
    public class PointCollectionModel : BaseDal
    {

        /// <summary>
        /// 空域点信息
        /// </summary>
        [JsonProperty("airspacePointInfo")]
        public List<PointInfo> AirSpacePointInfos
        {
            get;
            set;
        }

        /// <summary>
        /// 机场点点信息
        /// </summary>
        [JsonProperty("pointInfo")]
        public List<PointInfo> PointInfos
        {
            get;
            set;
        }

        /// <summary>
        /// 获取点集信息
        /// </summary>
        /// <param name="airportId"></param>
        /// <returns></returns>
        public BaseResultEnt GetData(int? airportId)
        {
            // Without an airport id the request body is {}; with one it is built by string
            // concatenation, so airportId 12 gives {"airportId":12}.
            if (!airportId.HasValue)
            { return HttpResponse<PointCollectionModel>.GetModel(ApiNameHelper.GetReadApiName("PointCollection"), "{}"); }
            else
            {
                return HttpResponse<PointCollectionModel>.GetModel(ApiNameHelper.GetReadApiName("PointCollection"), "{\"airportId\":" + airportId + "}");
            }
        }
    }
}
