/*
 * Holds one airport control tower: its name, position and height, and the view direction from the
 * tower. Add makes a placeholder tower for an airport. InitPoint rebinds the position to an entry
 * in the current point list. GetDataList and ModifyToSource read and change the airport's
 * TowerInfos collection. SaveData sends the tower through the HTTP layer, using the API name set
 * by the ApiName attribute.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common;

namespace SyleNo.PlotMap.MapModel.AirPort
{
  [Serializable]
  [Description("塔台")]
  [ApiName(DefaultApiName = "TowerInfo", SaveApiName = "TowerInfo", DeleteApiName = "TowerInfo", PrimaryKey = "towerId")]
  public class TowerInfo: BaseDal, ICloneable, IRefreshSource
  {
    [JsonIgnore]
    public override string Key
    {
      get
      {
        // Nullable ToString gives an empty string while TowerId is unset.
        return TowerId.ToString();
      }
    }

    [JsonIgnore]
    public override string Value
    {
      get { return TowerName; }
    }

    #region 数据库字段

    /// <summary>
    /// 塔台编号
    /// </summary>
    [JsonProperty(PropertyName = "towerId")]
    public int? TowerId { get; set; }
 
    /// <summary>
    /// 名称
    /// </summary>
    [JsonProperty(PropertyName="towerName")]
    [FieldCheck(Required = true, MaxLength = 8)]
    public string TowerName { get; set; }

    /// <summary>
    /// Set by InitPoint and deep-copied in Clone.
    /// </summary>
    [Description("点数据"), JsonProperty(PropertyName = "pointInfo")]
    public PointInfo Point { get; set; }

    /// <summary>
    /// PointX, PointY and PointZ each start at 0.
    /// </summary>
    [Description("X轴"), JsonProperty(PropertyName = "pointX")]
    [FieldCheck(InputType = TextInputType.NOCHINESE, MaxLength = 13)]
    public double? PointX { get; set; } = 0.000000;

    [Description("Y轴"), JsonProperty(PropertyName = "pointY")]
    [FieldCheck(InputType = TextInputType.NOCHINESE, MaxLength = 13)]
    public double? PointY { get; set; } = 0.000000;

    [Description("Z轴"), JsonProperty(PropertyName = "pointZ")]
    [FieldCheck(InputType = TextInputType.NOCHINESE, MaxLength = 13)]
    public double? PointZ { get; set; } = 0.000000;

    /// <summary>
    /// 机场编号
    /// </summary>
    [JsonProperty(PropertyName = "airportId")]
    public int AirportId { get; set; }

    /// <summary>
    /// 高度
    /// </summary>
    [Description("高度"), JsonProperty(PropertyName = "towerHeight")]
    [FieldCheck(InputType = TextInputType.NOCHINESE, MaxLength = 13)]
    public double TowerHeight { get; set; }


    /// <summary>
    /// 视点朝向
    /// </summary>
    [Description("视点朝向(d)度数"), JsonProperty(PropertyName = "viewpointOrientation")]
    [FieldCheck(InputType = TextInputType.NONCHINAANDENGLISH, RegexText = @"^(360|(3[0-5]\d|[12]\d\d|0?[1-9]\d|0{0,2}[0-9])(\.?|\.\d{0,2})?)?$")]
    public double ViewpointOrientation { get; set; }

    /// <summary>
    /// 俯视朝向
    /// </summary>
    [Description("视点俯视朝向(d)")]
    [FieldCheck(InputType = TextInputType.NONCHINAANDENGLISH, RegexText = @"^-?(90|(([1-8]\d|0?[0-9])(\.?|\.\d{0,2})?)?)?$")]
    [JsonProperty(PropertyName = "downViewpointOrientation")]
    public double DownViewpointOrientation { get; set; }

    /// <summary>
    /// 仰视朝向
    /// </summary>
    [Description("视点仰视朝向(d)")]
    [JsonProperty(PropertyName = "upViewpointOrientation")]
    public double UpViewpointOrientation { get; set; }
    #endregion

    /// <summary>
    /// mapData must be an AirPortData whose AirportId has a value; otherwise the cast or .Value
    /// throws.
    /// </summary>
    public TowerInfo Add(IBaseDal mapData)
    {
      return new TowerInfo
      {
        TowerName = "TNew",
        AirportId = (mapData as AirPortData).AirportId.Value,
        State = StateType.Add
      };
    }

    public virtual object Clone()
    {
      // The shallow copy would share Point with the original, so Point is cloned separately.
      TowerInfo towerInfo = (TowerInfo)MemberwiseClone();
      towerInfo.Point = Point?.Clone<PointInfo>();
      return towerInfo;
    }



    public void InitPoint(IEnumerable<BasePointInfo> pointInfos)
    {
      // Because the predicate requires Point to be non-null, a tower with no point never matches.
      // When there are duplicates, the first non-deleted entry with the same PointId wins.
      var matchedPoint = pointInfos.Where(w => w.State != StateType.Delete && Point != null 
      && w.PointId == Point.PointId).FirstOrDefault();
      if (matchedPoint != null)
      {
        this.Point = matchedPoint as PointInfo;
      }
      else
      {
        // An unmatched point, or a matched entry that is not a PointInfo, leaves the tower with no
        // point.
        this.Point = null;
      }
    }

    /// <summary>
    /// ResultFlg stays false unless param is a MapParamsDal whose MapData is an AirPortData.
    /// </summary>
    public override BaseResultEnt GetDataList<T>(IBaseDal param)
    {
      BaseResultEnt baseResultEnt = new BaseResultEnt { ResultFlg = false };
      if (param is MapParamsDal)
      {
        var mapParams = param as MapParamsDal;
        if (param != null && mapParams.MapData is AirPortData)
        {
          baseResultEnt.ResultFlg = true;
          baseResultEnt.ResultList = (mapParams.MapData as AirPortData).TowerInfos;
        }
      }
      return baseResultEnt;
    }

    public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
    {
      if (source != null && source is AirPortData)
      {
        var airport = source as AirPortData;
        var temp = airport.TowerInfos.Where(w => w.Key == this.Key).FirstOrDefault();
        // Modify leaves the collection unchanged; only Add, Delete and Cancel alter it.
        if (operate == OperateType.Add)
        {
          airport.TowerInfos.Add(this);
        }
        //修改
        else if (operate == OperateType.Modify)
        {
        }
        // 删除
        else if (operate == OperateType.Delete)
        {
          airport.TowerInfos.Remove(this);
        }
        // 撤销
        else if (operate == OperateType.Cancel)
        {
          // Cancelling only removes towers that were never saved (state Add); cancelling a saved
          // tower leaves the list as is.
          if (state == StateType.Add) airport.TowerInfos.Remove(this);
        }
      }
    }


    public override BaseResultEnt SaveData<T>(T obj)
    {
      BaseResultEnt result = default(BaseResultEnt);
      // Inherited ApiName attributes count too; with none, the default BaseResultEnt is returned
      // and nothing is sent.
      object[] attributes = this.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
      if (attributes.Length > 0)
      {
        var apiNameAttribute = attributes[0] as ApiNameAttribute;
        // SaveApiName is used when present, and DefaultApiName only when it is null.
        result = HttpResponse<TowerInfo>.Update(ApiNameHelper.GetSaveApiName(apiNameAttribute.SaveApiName ?? apiNameAttribute.DefaultApiName), this);
      }
      return result;
    }
  }
}
