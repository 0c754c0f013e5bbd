/*
 * A serializable label entry that keeps a field name, its text, a row index, a column span and a
 * cell type in fields inherited from ColorString, and exposes them through properties with JSON
 * names. Because serialization is opt-in, only the six JsonProperty members are written to JSON.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;

namespace SyleNo.PlotMap.MapModel.Block.BaseOver
{
    [Serializable()]
    [Description("标牌明细"), JsonObject(MemberSerialization.OptIn)]
    public class DescriptionResolving : ColorString
    {
        #region 默认属性
        /// <summary>
        /// These are public, static and writable, so a change made here is shared by every instance
        /// and caller.
        /// </summary>
        public static System.Drawing.Color DefaultManualColor = System.Drawing.Color.White;
        public static System.Drawing.Color DefaultBlinlStartColor = System.Drawing.Color.Red;
        public static System.Drawing.Color DefaultBlinlEndColor = System.Drawing.Color.Yellow;
        public static System.Drawing.Color DefaulBordColor = System.Drawing.Color.White;
        #endregion

        public const int length = 100;
        public const int angle = 45;

        public DescriptionResolving() { }

        /// <summary>
        /// FiledName is the JSON name that saved labels use.
        /// </summary>
        [Description("字段属性"), JsonProperty("FiledName")]
        public string FiledName
        {
            get { return showString; }
            set { showString = value; }
        }

        /// <summary>
        /// Text is backed by the inherited filedName field, while FiledName above is backed by
        /// showString.
        /// </summary>
        [Description("字段内容"), JsonProperty("Text")]
        public string Text
        {
            get { return filedName; }
            set { filedName = value; }
        }

        [Description("行位置信息"), JsonProperty("RowIndex")]
        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        [Description("行位置信息"), JsonProperty("ColumnStartIndex")]
        public int ColumnStartIndex
        {
            get { return columnStartIndex; }
            set { columnStartIndex = value; }
        }

        [Description("行位置信息"), JsonProperty("ColumnEndIndex")]
        public int ColumnEndIndex
        {
            get { return columnEndIndex; }
            set { columnEndIndex = value; }
        }

        /// <summary>
        /// The enum is kept as an int in textType, and the casts do not check range, so a stored 7
        /// reads back as (CellType)7 even if CellType has no such member.
        /// </summary>
        [Description("下拉类型"), JsonProperty("Cell")]
        public CellType Cell
        {
            get { return (CellType)textType; }
            set { textType = (int)value; }
        }
    }
}
