/*
 * Static helpers for airport lights. Two of them fetch lookup lists by airport id through model
 * GetDataList calls. The third converts a LightModel into a LampInfo map object. That object
 * either overwrites a lamp with the same LampId in the airport's data or is handed to a
 * caller-supplied callback as an add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model;
using SyleNo.Model.Light;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    public class LightHelper
    {
        /// <summary>
        /// 获取灯的类型
        /// </summary>
        /// <returns></returns>
        public static List<IBaseDal> GetLightType(int airportId)
        {
            List<IBaseDal> lightTypes = new List<IBaseDal>();
            // The airport id is passed as the model's Param; when ResultFlg is false an empty list
            // is returned, never null.
            var result = new LightTypeModel() { Param = airportId }.GetDataList<IBaseDal>();
            if (result.ResultFlg)
            {
                lightTypes = result.ResultList.Cast<IBaseDal>().ToList();
            }
            return lightTypes;
        }


        /// <summary>
        /// 获取图层信息
        /// </summary>
        /// <returns></returns>
        public static List<IBaseDal> GetLayerInfo(int airportId)
        {
            // The airport id is sent as the Name of a generic search object, converted to text.
            var search = new AbstractBaseDal { Name = Convert.ToString(airportId) };
            var result = new LayerInfo.LayerInfo().GetDataList<IBaseDal>(search);
            if (result.ResultFlg)
            {
                return result.ResultList.Cast<IBaseDal>().ToList();
            }
            // On failure this returns null, unlike GetLightType, so callers must check for null.
            return null;
        }


        /// <summary>
        /// 灯修改添加新图层
        /// </summary>
        /// <param name="light"></param>
        /// <param name="mapData"></param>
        /// <param name="action"></param>
        public static void AddLightInfoToMapData(LightModel light, IBaseDal mapData,Action<IBaseDal,StateType,OperateType> action)
        {
            // light.AirportId must have a value, or .Value throws.
            LampInfo lampInfo = new LampInfo()
            {
                AirportId = light.AirportId.Value,
                AutoBootFlag = (BoolType)Enum.Parse(typeof(BoolType), string.IsNullOrEmpty(light.AutoBootFlag.ToString()) ? "0" : light.AutoBootFlag.ToString()),
                FifthLevel = light.FifthLevel,
                FirstLevel = light.FirstLevel,
                FlashDuration = light.FlashDuration,
                FlashFlag = (LightType)Enum.Parse(typeof(LightType), light.FlashFlag.ToString()),
                FourthLevel = light.FourthLevel,
                IconColor = light.OpenColor,
                IconUrl = light.IconUrl,
                LabelLayer = new BaseLayer { LayerId = light.NameLayer?.LayerId, LayerName = light.NameLayer?.LayerName },
                LampAttributeInfos = new List<LampAttributeInfo>(),
                LampGroupId = light.LampGroupId,
                LampId = light.LampId,
                LampName = light.LampName,
                LampTypeId = light.LampTypeId,
                NameColor = light.NameColor,
                PositionLayer = new BaseLayer { LayerId = light.LocationLayer?.LayerId, LayerName = light.LocationLayer?.LayerName },
                SecondLevel = light.SecondLevel,
                State = light.State,
                ThirdLevel = light.ThirdLevel,
                VisionType = light.VisionType,
                PointX = light.PointX,
                PointY = light.PointY,
                PointZ = light.PointZ,
            };
            // Each attribute becomes a LampAttributeInfo. AttributeType and LightFlashFlag are set
            // only when present and otherwise keep their defaults.
            if (light.LampAttributeInfo != null)
            {
                foreach (var item in light.LampAttributeInfo)
                {
                    LampAttributeInfo lampAttributeInfo = new LampAttributeInfo();
                    if (item.AttributeType != null)
                    {
                        lampAttributeInfo.AttributeType = (LightType)Enum.Parse(typeof(LightType), item.AttributeType.ToString());
                    }
                    lampAttributeInfo.FlashFrequency = item.FlashFrequency;
                    lampAttributeInfo.LampAttributeId = item.LampAttributeId;
                    lampAttributeInfo.LampId = item.LampId;
                    lampAttributeInfo.LightColor = item.LightColor;
                    if (item.LightFlashFlag != null)
                    {
                        lampAttributeInfo.LightFlashFlag = (BoolType)Enum.Parse(typeof(BoolType), item.LightFlashFlag.ToString());
                    }
                    // LightOrientation must have a value, or .Value throws; it is narrowed to
                    // float.
                    lampAttributeInfo.LightOrientation = (float)item.LightOrientation.Value;
                    lampAttributeInfo.SeqNo = item.SeqNo;
                    lampAttributeInfo.State = item.State;

                    lampInfo.LampAttributeInfos.Add(lampAttributeInfo);
                }
            }
            bool isCover = false;
            // mapData is expected to be AirPortData; lamps are matched by LampId, and only the
            // first match is updated.
            foreach (var lamp in (mapData as AirPortData).LampInfos)
            {
                if (lamp.LampId == light.LampId)
                {
                    // The new values are passed to ObjSetNewObj on the existing entry, which stays
                    // in the list, and no callback is made for it.
                    lamp.ObjSetNewObj(lampInfo);
                    isCover = true;
                    break;
                }
            }
            if (!isCover)
            {
                // With no matching lamp, the caller's action receives the new lamp as a
                // Normal-state Add. If action is null, the lamp is not recorded anywhere.
                action?.Invoke(lampInfo, StateType.Normal, OperateType.Add);
            }
        }
    }
}
