/*
 * Builds vehicle map objects. CreateOverLay turns a JSON vehicle plan into a VehicleLay, and the
 * other three methods build a description, interactive message or notice at an existing overlay's
 * X/Y. The message and notice are also stored back on that overlay. The two methods that parse
 * JSON log any exception and return null instead of throwing.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SyleNo.Common.Common.Helper;
using SyleNo.Model;
using SyleNo.PlotMap.MapModel.Block.BaseOver;

namespace SyleNo.PlotMap.MapModel.Block
{
    public class VehicleFactory : OverLayFactory
    {
        /// <summary>
        /// Elevation defaults to 0 when the caller gives none.
        /// </summary>
        public VehicleFactory(float elevation = 0)
        {
            this.Elevation = elevation;
        }
        public override float Elevation { get; set; }

        public override Description CreateDescription(OverLay vl, string desSrt, System.Drawing.Color munualColor, System.Drawing.Color glintStartColor, System.Drawing.Color glintEndColor, int rowsCount, int columnCount, System.Drawing.Color bordColor, bool blink = false)
        {
            try
            {
                // desSrt must be a JSON array of DescriptionResolving. A literal "null" gives a
                // null list, so the Cast below throws and the catch returns null.
                var descriptionList = JsonConvert.DeserializeObject<List<DescriptionResolving>>(desSrt);
                // IsEmpty is true only for a default Color, so only unset colors get the defaults;
                // colors that were explicitly set, even transparent, are kept.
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
                // Each list item is cast to ColorString, so an item that does not convert throws
                // InvalidCastException and ends in the catch. belongOver marks the description as
                // a vehicle's.
                return new FlightDescript(new BasePoint(vl.X, vl.Y), munualColor.ColorToInt(),
                    glintStartColor.ColorToInt(),
                    glintEndColor.ColorToInt(),
                    descriptionList.Cast<ColorString>().ToList(), rowsCount, columnCount, bordColor.ColorToInt(), blink)
                {
                    belongOver = OverLayType.Vehicle
                };
            }
            catch (Exception e)
            {
                // The log entry has the form "DeclaringTypeFullName:MethodName-message".
                LogHelper.WriteErrorLog(string.Format("{0}:{1}-{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName,
                    MethodBase.GetCurrentMethod().Name, e.Message));
            }
            return null;
        }

        public override InteractiveMessage CreateInteractiveMessage(OverLay overLay, string msg, float? width, float? height, int? shapeColor, int? backgroundColor,
            CControl strOk, CControl strCancle)
        {
            // A null width or height falls back to InteractiveMessage._width or _height. A null
            // shape color gives black, and a null background gives SystemColors.Control.
            InteractiveMessage result = new InteractiveMessage(overLay.X, overLay.Y, width ?? InteractiveMessage._width, height ?? InteractiveMessage._height, msg, strOk, strCancle)
            {
                ShapeColor = shapeColor ?? (System.Drawing.Color.Black).ColorToInt(),
                BackgroundColor = backgroundColor ?? (System.Drawing.SystemColors.Control).ColorToInt(),
                bShow = true,
                Over = overLay
            };
            // Replaces any message already attached to the overlay.
            overLay.Message = result;
            return result;
        }

        public override Notices CreateNotices(OverLay overLay, int? shapeColor, int? backgroundColor)
        {
            Notices result = new Notices(overLay.X, overLay.Y)
            {
                ShapeColor = shapeColor ?? (Notices.DefaultFontColor).ColorToInt(),
                BackgroundColor = backgroundColor ?? (Notices.DefaultFillColor).ColorToInt(),
                bShow = true,
                Over = overLay,
                belongOver = OverLayType.Vehicle
            };
            // Replaces any notice already attached to the overlay.
            overLay.Notice = result;
            return result;
        }
        /// <summary>
        /// 创建载具图元
        /// </summary>
        /// <param name="data"></param>
        public override OverLay CreateOverLay(string data)
        {
            try {
                // A null result, for example from data "null", makes the next reads throw. The
                // catch then logs this and the method returns null.
                var vehicle = JsonConvert.DeserializeObject<VehiclePlanInfo>(data);
                double degree;
                // 1800 is 5 × 360, so it leaves the angle unchanged but keeps % from giving a
                // negative result. For example, -30 gives 1770 % 360 = 330, and 90 gives 1890 %
                // 360 = 90. This holds for orientations down to -1800.
                double baseDegree = 1800;
                    double? orientation = vehicle.InitialOrientation;
            // A null orientation makes the sum null, so GetValueOrDefault gives a heading of 0.
            degree = (baseDegree + orientation).GetValueOrDefault() % 360;
            // A null VisX or VisY places the vehicle at 0. The overlay starts hidden with no
            // border, at 10 by 10.
            return new VehicleLay("", vehicle.VisX == null ? 0 : (double)vehicle.VisX, vehicle.VisY == null ? 0 : (double)vehicle.VisY, degree)
            {
                Name = vehicle.VehiclePlanName,
                Id = vehicle.VehiclePlanId,
                bShow = false,
                isDrawBorder = false,
                height = 10,
                width = 10
            };
            }
            catch (Exception ex) {

                LogHelper.WriteErrorLog(string.Format("{0}:{1}-{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName,
                       MethodBase.GetCurrentMethod().Name, ex.Message));
            }

            // Reached only after a logged failure, such as malformed JSON.
            return null;
        }
    }
}
