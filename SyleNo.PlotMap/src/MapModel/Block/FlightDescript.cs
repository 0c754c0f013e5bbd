/*
 * Extends the Description label with one extra DescriptionResolving property and hands every
 * constructor argument unchanged to Description, so layout, colours, blinking and geometry behave
 * exactly as in the base label.
 */
using MapCore;
using System.Collections.Generic;
using SyleNo.PlotMap.MapModel.Block.BaseOver;

namespace SyleNo.PlotMap.MapModel.Block
{
   public class FlightDescript: Description
    {
        public FlightDescript(BasePoint starPoint, int munualColor, int glintStartColor, int glintEndColor,
            List<ColorString> pads, int rowsCount = 1, int columnCount = 5,
            int bordColor = 0,
            bool blink = false,
            double length = _leng, double angle = _angle, int opacity = 1)
            : base(starPoint, munualColor, glintStartColor, glintEndColor, pads, rowsCount, columnCount, bordColor, blink, length, angle, opacity)
        {
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        [System.ComponentModel.Description("srr数据")]
        public DescriptionResolving AboveDescriptionResolv { get; set; }
    }
}
