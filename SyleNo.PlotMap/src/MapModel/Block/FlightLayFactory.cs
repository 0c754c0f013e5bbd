/*
 * Turns JSON flight-plan data into FlightLay overlays, and builds the sign, interactive message
 * box and notice attached to an overlay. Creating a sign or an overlay catches every exception,
 * logs it and returns null, so callers must check the result. The message box and the notice are
 * linked both ways: the new object points at the overlay through Over, and the overlay stores it
 * in Message or Notice. Elevation is the ground height subtracted from AGL flight heights.
 */
using MapCore;
using SyleNo.Model;
using SyleNo.Common.Common.Helper;
using System;
using Newtonsoft.Json;
using SyleNo.Common.Common.Enums;
using System.Linq;
using SyleNo.PlotMap.MapModel.Block.BaseOver;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;

namespace SyleNo.PlotMap.MapModel.Block
{
    public class FlightLayFactory : OverLayFactory
    {
        public FlightLayFactory(float elevation = 0)
        {
            // Elevation defaults to 0, so AGL heights are used unchanged unless a value is given.
            Elevation = elevation;
        }
        /// <summary>
        /// 飞行高度
        /// </summary>
        public override float Elevation { get; set; }

        /// <summary>
        /// 生成标牌
        /// </summary>
        /// <param name="vl"></param>
        /// <returns></returns>
        public override Description CreateDescription(OverLay vl,string desSrt, Color munualColor, Color glintStartColor, Color glintEndColor, int rowsCount, int columnCount, Color bordColor, bool blink = false)
        {
            try
            {
                // desSrt must be a JSON array of DescriptionResolving. The text null gives a null
                // list, whose Cast then throws and ends in the catch below.
                var desc = JsonConvert.DeserializeObject<List<SyleNo.PlotMap.MapModel.Block.BaseOver.DescriptionResolving>>(desSrt);
                // Color.IsEmpty is true only for the default, unset Color, so a caller passes
                // Color.Empty to get the DescriptionResolving defaults. Named colors such as
                // Transparent are kept.
                if (munualColor.IsEmpty)
                    munualColor = DescriptionResolving.DefaultManualColor;
                if (glintStartColor.IsEmpty)
                    glintStartColor = DescriptionResolving.DefaultBlinlStartColor;
                if (glintEndColor.IsEmpty)
                    glintEndColor = DescriptionResolving.DefaultBlinlEndColor;
                if (bordColor.IsEmpty)
                    bordColor = DescriptionResolving.DefaulBordColor;
                //生成对象
                return new FlightDescript(new BasePoint(vl.X, vl.Y),
                    munualColor.ColorToInt(), glintStartColor.ColorToInt(), glintEndColor.ColorToInt(), desc.Cast<ColorString>().ToList(), rowsCount, columnCount, bordColor.ColorToInt(), blink)
                {
                    belongOver = vl.ImageType
                };
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(string.Format("{0}:{1}-{2}",MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name,ex.Message));
            }
            return null;
        }

        /// <summary>
        /// 生成交互信息框
        /// </summary>
        /// <param name="overLay"></param>
        /// <returns></returns>
        public override InteractiveMessage CreateInteractiveMessage(OverLay overLay, string msg, float? width, float? height, int? shapeColor, int? backgroundColor, CControl ctOk, CControl ctCancle)
        {
            // A null width or height falls back to the 250 by 100 defaults. Null colors fall back
            // to black text on the system control color.
            InteractiveMessage box = new InteractiveMessage(overLay.X,overLay.Y,width??InteractiveMessage._width,height??InteractiveMessage._height, msg,ctOk,ctCancle)
            {
                ShapeColor = shapeColor ?? Color.Black.ColorToInt(),
                BackgroundColor = backgroundColor ?? SystemColors.Control.ColorToInt(),
                bShow=true,
                Over = overLay,
            };
            overLay.Message = box;
            return box;
        }

        /// <summary>
        /// 生成补充说明
        /// </summary>
        /// <param name="overLay"></param>
        /// <param name="shapeColor"></param>
        /// <param name="backgroundColor"></param>
        /// <returns></returns>
        public override Notices CreateNotices(OverLay overLay, int? shapeColor, int? backgroundColor)
        {
            //设置提示栏
            Notices notice = new Notices(overLay.X, overLay.Y)
            {
                ShapeColor = shapeColor ?? Notices.DefaultFontColor.ColorToInt(),
                BackgroundColor = backgroundColor ?? Notices.DefaultFillColor.ColorToInt(),
                bShow=true,
                Over=overLay,
            };
            overLay.Notice = notice;
            // Unlike the message box, the notice also records the overlay's image type in
            // belongOver.
            notice.belongOver = overLay.ImageType;
            return notice;
        }

        /// <summary>
        /// 生成图羽
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override OverLay CreateOverLay(string data)
        {
            try
            {
                //空指针捕获
                FlightPlanInfo fly = JsonConvert.DeserializeObject<FlightPlanInfo>(data);
                // A missing VisX, VisY or InitialOrientation becomes 0.
                FlightLay flylay = new FlightLay("",
                    fly.VisX.GetValueOrDefault(), fly.VisY.GetValueOrDefault(), fly.InitialOrientation.GetValueOrDefault());
                flylay.Name = fly.AirlinerNo;
                flylay.Id = fly.FlightPlanId;
                // The overlay starts hidden.
                flylay.bShow = false;
                double altitude = fly.InitialHeight.GetValueOrDefault();
                // A missing ReferencePressureType makes Value throw, which is caught and ends in a
                // null result. For AGL the factory's Elevation is subtracted; for example,
                // InitialHeight 120 with Elevation 150 gives -30.
                if (fly.ReferencePressureType.Value == ReferencePressureType.AGL)
                    altitude -= Elevation;
                // A positive height draws a fixed 21 by 21 icon. At or below zero the icon follows
                // scale and takes the larger of MainWing and PlaneLength, so the -30 from the
                // example uses the real size.
                if(altitude>0)
                {
                    // The followScale field is written directly, so the FollowScale setter and its
                    // 40 fallback do not run here.
                    flylay.followScale = false;
                    flylay.height = 21;
                    flylay.width = 21;
                }
                else
                {
                    flylay.followScale = true;
                    var dim = Math.Max(fly.MainWing, fly.PlaneLength);
                    flylay.width = (float)dim;
                    flylay.height = (float)dim;
                }
                flylay.isDrawBorder = false;
                // InitHeight keeps the raw InitialHeight, not the Elevation-adjusted value.
                flylay.InitHeight = fly.InitialHeight;
                flylay.OriginalObject = fly;
                flylay.Entity = fly;
                return flylay;
            }
            catch(Exception ex)
            {
                LogHelper.WriteErrorLog(string.Format("{0}:{1}-{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name, ex.Message));
            }
            return null;
        }
    }
}
