/*
 * Builds the map objects for the 轻小型障碍物 overlay type: description labels, interactive messages,
 * notices and barrier images. The constructor loads the LooseImpediment records once into a
 * private list. CreateBarrierImage then searches that list by OtherMotionId to size each image, so
 * records added after construction are not seen. The description and barrier builders catch any
 * exception, log the declaring type, method name and message, and return null. The message and
 * notice builders catch nothing, and they attach the new object back onto the overlay they were
 * given.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using SyleNo.Model;
using SyleNo.PlotMap.MapModel.Block.BaseOver;
using ColorHelper = SyleNo.Common.Common.Helper.ColorHelper;

namespace SyleNo.PlotMap.MapModel.Block
{
    public class BarrierLayFactory : OverLayFactory
    {
        public override float Elevation { get; set; }

        public BarrierLayFactory(float elevation = 0.0f)
        {
            Elevation = elevation;
            // Runs during construction, so the obstacle list is loaded before CreateBarrierImage
            // can be called on this instance.
            InitData();
        }

        /// <summary>
        /// Stays null when the fetch reports failure; CreateBarrierImage checks for a null or empty
        /// list and then leaves width and height unset.
        /// </summary>
        private List<LooseImpediment> looseImpediments = null;
        /// <summary>
        /// 获取轻小型障碍物数据数据
        /// </summary>
        private void InitData()
        {
            //获取所有轻小型障碍物数据
            var res = new LooseImpediment().GetDataList<LooseImpediment>();
            // The list is taken only when ResultFlg is true; OfType drops any entries that are not
            // LooseImpediment.
            if (res?.ResultFlg == true)
            {
                looseImpediments = res?.ResultList?.OfType<LooseImpediment>().ToList();
            }
        }

        /// <summary>
        /// 创建标绘服务描述扩展类
        /// </summary>
        /// <param name="vl">标绘服务</param>
        /// <param name="desSrt">标绘服务扩展信息json</param>
        /// <param name="munualColor">手动的提示颜色</param>
        /// <param name="glintStartColor">闪烁颜色范围开始色</param>
        /// <param name="glintEndColor">闪烁颜色范围结束色</param>
        /// <param name="rowsCount">多行显示时行数</param>
        /// <param name="columnCount">多行显示时列数</param>
        /// <param name="bordColor">标绘描述的边线颜色</param>
        /// <param name="blink">是否闪烁</param>
        /// <returns></returns>
        public override Description CreateDescription(OverLay vl, string desSrt, Color munualColor, Color glintStartColor,
            Color glintEndColor, int rowsCount, int columnCount, Color bordColor, bool blink = false)
        {
            try
            {
                // A null desSrt makes DeserializeObject throw, and the JSON text null yields a
                // null list that fails at Cast below; both end in the catch and a null return.
                var list = JsonConvert.DeserializeObject<List<DescriptionResolving>>(desSrt);
                // IsEmpty is true only for an unset Color, so a passed transparent or black colour
                // is kept, and only unset ones get the DescriptionResolving defaults.
                if (munualColor.IsEmpty)
                {
                    munualColor = DescriptionResolving.DefaultManualColor;
                }
                if (glintStartColor.IsEmpty)
                {
                    glintStartColor = DescriptionResolving.DefaultBlinlStartColor;
                }
                if (glintEndColor.IsEmpty)
                {
                    glintEndColor = DescriptionResolving.DefaultBlinlEndColor;
                }
                if (bordColor.IsEmpty)
                {
                    bordColor = DescriptionResolving.DefaulBordColor;
                }
                // Cast needs every element to be a ColorString or it throws InvalidCastException,
                // which the catch turns into a null result; all colours are passed on as ints
                // through ColorToInt.
                return new FlightDescript(new BasePoint(vl.X, vl.Y), ColorHelper.ColorToInt(munualColor),
                 ColorHelper.ColorToInt(glintStartColor), ColorHelper.ColorToInt(glintEndColor), list.Cast<ColorString>().ToList(),
                 rowsCount, columnCount, ColorHelper.ColorToInt(bordColor), blink)
                { belongOver = OverLayType.轻小型障碍物 };
            }
            catch (Exception ex)
            {
                 // Logs as Type:Method-message; callers must treat a null return as failure.
                 LogHelper.WriteErrorLog($"{System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}:{System.Reflection.MethodBase.GetCurrentMethod().Name}-{ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// 创建交互信息
        /// </summary>
        /// <param name="overLay">标绘服务</param>
        /// <param name="msg">交互信息</param>
        /// <param name="width">交互信息边框宽度</param>
        /// <param name="height">交互信息边框高度</param>
        /// <param name="shapeColor">边框颜色</param>
        /// <param name="backgroundColor">信息背景色</param>
        /// <param name="strOk">交互信息OK按钮文本</param>
        /// <param name="strCancle">交互信息cancle按钮文本</param>
        /// <returns></returns>
        public override InteractiveMessage CreateInteractiveMessage(OverLay overLay, string msg, float? width, float? height,
            int? shapeColor, int? backgroundColor, CControl strOk, CControl strCancle)
        {
            // A null width or height falls back to InteractiveMessage._width and _height; a null
            // overLay throws here because nothing is caught.
            var im =
                new InteractiveMessage(overLay.X, overLay.Y, width ?? InteractiveMessage._width, height ?? InteractiveMessage._height, msg, strOk, strCancle)
                {
                    ShapeColor = shapeColor ?? ColorHelper.ColorToInt(Color.Black),
                    BackgroundColor = backgroundColor ?? ColorHelper.ColorToInt(SystemColors.Control),
                    bShow = true,
                    Over = overLay,

                };
            // Links the message back to the overlay, replacing any message it held, so overlay and
            // message reference each other through Message and Over.
            overLay.Message = im;
            return im;
        }


        /// <summary>
        /// 创建说明信息
        /// </summary>
        /// <param name="overLay">标绘服务</param>
        /// <param name="shapeColor">边框颜色</param>
        /// <param name="backgroundColor">背景颜色</param>
        /// <returns></returns>
        public override Notices CreateNotices(OverLay overLay, int? shapeColor, int? backgroundColor)
        {
            // Unlike the interactive message, the notice is tagged as belonging to 轻小型障碍物 and
            // takes its default colours from Notices.
            var nt = new Notices(overLay.X, overLay.Y)
            {
                ShapeColor = shapeColor ?? ColorHelper.ColorToInt(Notices.DefaultFontColor),
                BackgroundColor = backgroundColor ?? ColorHelper.ColorToInt(Notices.DefaultFillColor),
                bShow = true,
                Over = overLay,
                belongOver = OverLayType.轻小型障碍物
            };
            // Replaces any notice the overlay already had.
            overLay.Notice = nt;
            return nt;
        }

        /// <summary>
        /// data 转换为BarrierImage
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public BarrierImage CreateBarrierImage(string data)
        {
            try
            {
                var entity = JsonConvert.DeserializeObject<LooseImpedimentPlanInfo>(data);
                // With InitialOrientation 45 the angle is (45 + 1800) % 360 = 1845 % 360 = 45; a
                // null InitialOrientation makes the sum null and the ?? gives 0.
                float rtStarAngle = 1800;
                var angle = (((entity.InitialOrientation + rtStarAngle)) % 360) ?? 0;//朝向;
                // A missing VisX or VisY is treated as 0.
                double x = entity.VisX.HasValue ? entity.VisX.Value.ToDouble() : 0d;
                double y = entity.VisY.HasValue ? entity.VisY.Value.ToDouble() : 0d;
                // A null Distance compares as false, so the point moves only for a positive
                // distance: Distance along Angle from the visual point, with a null Angle counting
                // as 0.
                if (entity.Distance > 0)
                {
                    var coorTemp = CoordinateHelper.CalNextCoordinateByAngle(new SyleNo.Common.Model.Coordinate(x, y), entity.Angle ?? 0, entity.Distance ?? 0);
                    x = coorTemp.X;
                    y = coorTemp.Y;
                }

                var overlayer = new BarrierImage("", x, y, angle);



                if (this.looseImpediments?.Count > 0)
                {
                    // The first record with the same OtherMotionId wins. Length feeds width and
                    // Width feeds height, each falling back to 40 when null; with no match,
                    // neither is set here.
                    var looseImpediment = looseImpediments.Where(w => w.OtherMotionId == entity.OtherMotionId)?.FirstOrDefault();
                    if (looseImpediment != null)
                    {
                        overlayer.width = looseImpediment.Length ?? 40.0f;
                        overlayer.height = looseImpediment.Width ?? 40.0f;
                    }
                }
                // A null OtherMotionType gives Circle; otherwise the value is converted by
                // ToEnumByValue.
                overlayer.BarrierStyle = entity.OtherMotionType?.ToEnumByValue<BarrierType>() ?? BarrierType.Circle;
                // The shape id is the new object's own hash code, taken after construction.
                overlayer.ShapeID = overlayer.GetHashCode();
                overlayer.name = entity.OtherMotionPlanName;
                overlayer.UpdateOverName(overlayer.name);
                // New barrier images start hidden and without a border.
                overlayer.bShow = false;
                overlayer.isDrawBorder = false;
                // -1 marks a plan without an OtherMotionPlanId; Obj keeps the whole deserialized
                // entity.
                overlayer.ObjId = entity.OtherMotionPlanId ?? -1;
                overlayer.Obj = entity;

                return overlayer;
            }
            catch (Exception ex)
            {
                 LogHelper.WriteErrorLog($"{System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}:{System.Reflection.MethodBase.GetCurrentMethod().Name}-{ex.Message}");
            }
            return null;
        }

        public override OverLay CreateOverLay(string data)
        {
            return null;
        }
    }
}
