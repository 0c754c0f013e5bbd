/*
 * Three cell kinds, label, text and combo box, numbered from 1.
 */
using System.ComponentModel;

namespace SyleNo.PlotMap.MapModel.Block.BaseOver
{
    public enum CellType
    {
        [Description("Label")]
        Label=1,
        [Description("Text")]
        Text=2,
        [Description("Combobox")]
        Combobox=3
    }
}
