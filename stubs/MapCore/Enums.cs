// Stand-in for the MapCore renderer: the enums the map model uses, with the member names its code spells.
namespace MapCore
{
    /// <summary>
    /// 图形分类
    /// </summary>
    public enum ClassifyShapeType
    {
        Default = 0,
        Point,
        AirSpacePoint,
        SPOT_RBZW,
        SHAPE_ROAD,
        CommonPath,
        面,
        AIRSPACE,
        ANAN_ORDER_LAMP_GROUP,
        ASP,
        IMG,
        Light,
        ParkingStand,
        Route,
        ground,
        等值线,
        除TYPE_SECTORPAINT以外的,
    }

    /// <summary>
    /// 面类型(1:线段,2:圆,3:扇形,4:矩形)
    /// </summary>
    public enum PlaneType
    {
        线点 = 1,
        圆 = 2,
        扇形 = 3,
        矩形 = 4,
        MulitLine = 5,
        virtual_type = 6,
    }

    /// <summary>
    /// 线型
    /// </summary>
    public enum SelectLineStyle
    {
        Solid = 0,
        虚线 = 1,
    }

    /// <summary>
    /// 覆盖物类型
    /// </summary>
    public enum OverLayType
    {
        显示程序集中的1号图 = 1,
        显示程序集中的3号图 = 3,
        BlobImg,
        Vehicle,
        轻小型障碍物,
    }

    /// <summary>
    /// 障碍物样式
    /// </summary>
    public enum BarrierType
    {
        Circle = 0,
    }
}
