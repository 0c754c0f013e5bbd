using System;
using System.Data;
using ProjNet.CoordinateSystems;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 图层(一个shp文件)
    /// 记录表前四列依次为：记录号、原始图形、投影后图形、中心点，其后为dbf字段
    /// </summary>
    public class Layer
    {
        /// <summary>
        /// 坐标系(来自prj文件)
        /// </summary>
        public CoordinateSystem _CoordinateSystem;

        /// <summary>
        /// 图层名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 图形类型
        /// </summary>
        public Type GeoType { get; set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 最小包围矩形
        /// </summary>
        public RectangleD MBR { get; set; }

        /// <summary>
        /// 投影后最小包围矩形
        /// </summary>
        public RectangleD PRJMBR { get; set; }

        /// <summary>
        /// 记录
        /// </summary>
        public DataTable Records { get; set; }

        /// <summary>
        /// 创建图层
        /// </summary>
        /// <param name="name">图层名称</param>
        /// <param name="geoType">图形类型</param>
        /// <param name="fileName">文件路径</param>
        /// <returns></returns>
        public static Layer CreateLayer(string name, Type geoType, string fileName)
        {
            var layer = new Layer
            {
                Name = name,
                GeoType = geoType,
                FileName = fileName,
                Records = new DataTable(name)
            };
            layer.Records.Columns.Add("FID", typeof(int));
            layer.Records.Columns.Add("Geometry", typeof(object));
            layer.Records.Columns.Add("PrjGeometry", typeof(object));
            layer.Records.Columns.Add("Center", typeof(object));
            return layer;
        }

        /// <summary>
        /// 添加字段
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="type">字段类型</param>
        public void AddField(string name, Type type)
        {
            Records.Columns.Add(name, type);
        }
    }
}
