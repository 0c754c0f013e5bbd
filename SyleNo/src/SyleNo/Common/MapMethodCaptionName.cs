namespace SyleNo.Common
{
    /// <summary>
    /// 地图组合读取的接口名
    /// </summary>
    public static class MapMethodCaptionName
    {
        /// <summary>
        /// 鸟瞰图（场监图）
        /// </summary>
        public const string DgMapString = "DgMap";
    }
}
