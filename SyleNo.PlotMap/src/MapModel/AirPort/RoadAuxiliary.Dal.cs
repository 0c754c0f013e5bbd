/*
 * Exposes the taxiway auxiliary-line details held in airport map data through the data-access
 * interface. Only listing is supported; every other operation throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirPort
{
  /// <summary>
  /// 滑行道辅助线：数据接口(明细随辅助线AuxiliaryInfo一起保存和删除)
  /// </summary>
  public partial class RoadAuxiliary
  {
    public BaseResultEnt GetDataList<T>(IBaseDal param)
    {
      BaseResultEnt ret = new BaseResultEnt { ResultFlg = false };
      if (param is MapParamsDal mapParamsDal && mapParamsDal.MapData is AirPortData airPortData)
      {
        ret.ResultFlg = true;
        // A null AuxiliaryInfos counts as empty, and auxiliary lines whose RoadAuxiliarys is null
        // are skipped. The remaining details are flattened and those marked Delete are dropped.
        // For example, lines holding [a, b(Delete)] and null give [a].
        ret.ResultList = (airPortData.AuxiliaryInfos ?? new List<AuxiliaryInfo>())
          .Where(w => w.RoadAuxiliarys != null)
          .SelectMany(s => s.RoadAuxiliarys)
          .Where(w => w.State != StateType.Delete)
          .ToList();
      }
      return ret;
    }

    public BaseResultEnt GetData<T>(string key)
    {
      throw new NotSupportedException();
    }

    public BaseResultEnt SaveData<T>(T data)
    {
      throw new NotSupportedException();
    }

    public BaseResultEnt SaveList<T>(IEnumerable<T> list)
    {
      throw new NotSupportedException();
    }

    public BaseResultEnt DeleteData(IBaseDal obj)
    {
      throw new NotSupportedException();
    }

    public BaseResultEnt DeleteList(List<IBaseDal> objs)
    {
      throw new NotSupportedException();
    }
  }
}
