/*
 * Groups an airport's surveillance map data, a list of points and a list of planes, and loads it
 * from the server through GetOversightMap. AppendMapDefine prepares both lists for drawing: it
 * initialises each plane with this object, sets name and location visibility from the airport's
 * ShowDgMap flag, and appends the items to the map definition's shape list. UpdateLayer later
 * toggles the same visibility on both lists without adding anything to the map.
 */
using SyleNo.PlotMap.MapModel.AirPort;
using MapCore;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 场监数据
    /// </summary>
    [Description("场监数据")]
    [System.Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [ApiName(DefaultApiName = "DgMapData", SaveApiName = "DgMapData", DeleteApiName = "DgMapData")]
    public class DgMapData:BaseDal
    {

        /// <summary>
        /// Set by deserialisation of "pointInfo" or through DgPointInfos; stays null when neither
        /// has supplied a list.
        /// </summary>
        public List<DgPointInfo> _dgPointInfos = null;
        /// <summary>
        /// 场监点
        /// </summary>
        [JsonProperty("pointInfo")]
        public List<DgPointInfo> DgPointInfos
        {
            // Returns the field as it is, null included, and never creates a list, so callers must
            // check for null, as UpdateLayer and AppendMapDefine do.
            get
            {   
                if(_dgPointInfos == null)
                {
                    return null;
                }
                return _dgPointInfos; 
            }
            set { _dgPointInfos = value; }
        }

        public List<DgPlane> _dgPlanes = null;
        /// <summary>
        /// 场监线
        /// </summary>
        [JsonProperty("lineInfo")]
        public List<DgPlane> DgPlanes
        {
            get
            {
                if (_dgPlanes == null)
                {
                    return null;
                }
                return _dgPlanes;
            }
            set { _dgPlanes = value; }
        }

        /// <summary>
        /// Gives each plane and point the same flag for name and location display; a null or empty
        /// list is skipped.
        /// </summary>
        public void UpdateLayer(bool flag)
        {
            if (DgPlanes?.Count > 0)
            {
                DgPlanes.ForEach(f =>
                {
                    f.UpdateNameShow(flag);
                    f.UpdateLocationShow(flag);
                });
            }

            if (DgPointInfos?.Count > 0)
            {
                DgPointInfos.ForEach(f =>
                {
                    f.UpdateLocationShow(flag);
                    f.UpdateNameShow(flag);
                });
            }
        }

        /// <summary>
        /// Only planes get InitData(this) before their visibility is set; points only get
        /// visibility. Both lists are appended to mapDefine.ListShapes after they are prepared, and
        /// an empty or null list adds nothing.
        /// </summary>
        public void AppendMapDefine(MapModel.AirPort.AirPortData apd, MapDefine mapDefine)
        {
            if (DgPlanes?.Count > 0)
            {
                DgPlanes.ForEach(f =>
                {
                    f.InitData(this);
                    f.UpdateNameShow(apd.ShowDgMap);
                    f.UpdateLocationShow(apd.ShowDgMap);
                });
                mapDefine.ListShapes.AddRange(DgPlanes);
            }

            if (DgPointInfos?.Count > 0)
            {
                DgPointInfos.ForEach(f =>
                {
                    f.UpdateLocationShow(apd.ShowDgMap);
                    f.UpdateNameShow(apd.ShowDgMap);
                });
                mapDefine.ListShapes.AddRange(DgPointInfos);
            }
        }

        /// <summary>
        /// Builds a JSON filter by concatenation, so airportId 12 gives {"airportId":"12"}, and a
        /// null id gives an empty string value.
        /// </summary>
        public DgMapData GetOversightMap(int? airportId)
        {
            var strWhere ="{\"airportId\":\""+ airportId + "\"}";
            var result = HttpGetDataHelper.GetDataByWhere<DgMapData>(MapMethodCaptionName.DgMapString, strWhere);
            // Returns null when the call fails, returns no result, or returns data that is not a
            // DgMapData.
            if (result?.ResultFlg == true)
            {
                return result.ResultData as DgMapData;
            }
            return null;
        }
    }
}
