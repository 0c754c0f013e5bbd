using MapCore;
using System.Drawing;
using SyleNo.PlotMap;
using SyleNo.PlotMap.Common.Enum;

namespace SyleNo.PlotMap.MapModel.Block
{
    /// <summary>
    /// 视景体工厂
    /// </summary>
    public abstract class OverLayFactory
    {
        /// <summary>
        /// The elevation used by the overlays this factory creates.
        /// </summary>
        public abstract float Elevation { get; set; }
        /// <summary>
        /// 传入数据字符串返回对应的Overlay
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public abstract OverLay CreateOverLay(string data);
        /// <summary>
        /// 创建标牌
        /// </summary>
        /// <param name="vl"></param>
        /// <param name="desSrt"></param>
        /// <param name="munualColor"></param>
        /// <param name="glintStartColor"></param>
        /// <param name="glintEndColor"></param>
        /// <param name="rowsCount"></param>
        /// <param name="columnCount"></param>
        /// <param name="bordColor"></param>
        /// <param name="blink"></param>
        /// <returns></returns>
        public abstract Description CreateDescription(OverLay vl, string desSrt, Color munualColor, Color glintStartColor, Color glintEndColor,
            int rowsCount, int columnCount, Color bordColor, bool blink = false);

        /// <summary>
        /// Null colors are passed on unchanged; how a null is treated is left to each factory.
        /// </summary>
        public abstract Notices CreateNotices(OverLay overLay, int? shapeColor, int? backgroundColor);
        /// <summary>
        /// Width and height may be null. strOk and strCancle are the controls the message shows for
        /// confirm and cancel.
        /// </summary>
        public abstract InteractiveMessage CreateInteractiveMessage(OverLay overLay, string msg, float? width, float? height, int? shapeColor, int? backgroundColor, CControl strOk, CControl strCancle);
    }
}
