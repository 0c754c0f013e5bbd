/*
 * Enumeration with one member, GIS, whose Description text is also GIS.
 */
using System.ComponentModel;

namespace SyleNo.Model
{
    /// <summary>
    /// 机场类别
    /// </summary>
    public enum ExtentType
    {
        [Description("GIS")]
        GIS = 0
    }
}
