/*
 * Loads every shapefile in a folder and turns its features into MapCore shapes. ShpFile.Load reads
 * an optional Att.ini for a translation offset and a rotation angle, then opens each .shp with
 * DotSpatial. Each file with a known feature type is wrapped in a ShpFileData that receives the
 * folder's offset, angle and center. ShpFileData.ConvertToShape then builds one UnionShape per
 * file, turning points into BasePoints, lines into MultiLines and polygons into PlaneShapes with
 * holes. Every coordinate passes through Translate, which shifts it by the offset and then rotates
 * it about the center.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using DotSpatial.Data;
using MapCore;
using Newtonsoft.Json.Linq;
using SyleNo.Common.Common.Helper;

namespace SyleNo.PlotMap.MapModel
{
    public class ShpFile : IExternalGeometry
    {
        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// 读取INI文件中Section下Key的值（找不到时为def），返回值的字符数
        /// </summary>
        static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
        {
            string value = def;
            string current = null;
            // A [name] line sets the current section, and the first key=value line in the matching
            // section wins, with section and key compared case-insensitively; for [Att] followed
            // by Angle = 30 the result is 30.
            foreach (string line in System.IO.File.ReadAllLines(filePath))
            {
                string text = line.Trim();
                int eq = text.IndexOf('=');
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    current = text.Substring(1, text.Length - 2).Trim();
                }
                else if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(text.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    value = text.Substring(eq + 1).Trim();
                    break;
                }
            }
            // Appends rather than replaces, so the caller passes an empty builder; the returned
            // count is the builder's whole length.
            retVal.Append(value);
            return retVal.Length;
        }

        /// <summary>
        /// Filled by Load with one entry per usable .shp file and emptied at the start of each
        /// Load.
        /// </summary>
        public List<IFileData> FileData { get; set; }

        /// <summary>
        /// 图幅的图心 用来做矩阵的偏移的锚点
        /// </summary>
        public BasePoint CenterPt { get; set; }

        /// <summary>
        /// 要旋转的角度
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// 偏移值
        /// </summary>
        public BasePoint OffestPointF { get; set; }

        /// <summary>
        /// 加载文件 
        /// </summary>
        /// <param name="folder"></param>
        public void Load(string folder)
        {
            // An existing list is kept and cleared rather than replaced, so code holding a
            // reference to FileData sees the new contents.
            if (FileData == null)
            {
                FileData = new List<IFileData>();
            }
            FileData?.Clear();

            var iniPath = folder + "/Att.ini";
            if (SyleNo.Common.Common.Helper.FileHelper.IsExistFile(iniPath))
            {

                // Translation must be exactly two comma-separated numbers, or OffestPointF keeps
                // its previous value. ReadIniValue strips a trailing comma first, so 100.5,200,
                // still yields the point (100.5, 200).
                var translation = ReadIniValue(iniPath, "Att", "Translation", string.Empty);

                if (!string.IsNullOrEmpty(translation))
                {
                    var pT = translation.Split(',');
                    if (pT.Length == 2)
                    {
                        if (double.TryParse(pT[0], out var X)
                            && double.TryParse(pT[1], out var Y))
                        {
                            OffestPointF = new BasePoint(X, Y);
                        }
                    }
                }
                // A missing Angle key yields the default "0", so Angle resets to 0 whenever the
                // ini exists; without the ini, Angle keeps its previous value.
                var angle = ReadIniValue(iniPath, "Att", "Angle", "0");

                if (!string.IsNullOrEmpty(angle) && double.TryParse(angle, out var angDb))
                {
                    Angle = angDb;
                }
            }

            var fileNames = SyleNo.Common.Common.Helper.DirFileHelper.GetFileNames(folder, "*.shp", false);

            if (fileNames != null && fileNames.Length > 0)
            {
                foreach (var fileName in fileNames)
                {
                    // Files whose feature type is Unspecified are left out, so FileData may hold
                    // fewer entries than there are .shp files.
                    var shapefile = Shapefile.OpenFile(fileName);
                    if (shapefile.FeatureType == DotSpatial.Topology.FeatureType.Unspecified)
                    {
                        continue;
                    }
                    ShpFileData shpfile = new ShpFileData();
                    // Angle, offset and center are handed over here, so CenterPt must be set
                    // before Load for the items to rotate; a later change to Angle does not reach
                    // items already created.
                    shpfile.Angle = Angle;
                    shpfile.OffestPointF = OffestPointF;
                    shpfile.CenterPt = CenterPt;
                    shpfile.ShapeData = shapefile;
                    FileData.Add(shpfile);
                }
            }
        }


        /// <summary>
        /// 读取INI文件中指定Section的Key部分项值            
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="Section">Section名称</param>            
        /// <param name="Key">Key</param>
        /// <param name="sdef">失败将返回的默认值</param>
        /// <returns></returns>
        public string ReadIniValue(string filePath, string Section, string Key, string sdef)
        {
            // The result is trimmed and stripped of trailing commas; an empty string comes back
            // when the value found, or else the default, is empty.
            StringBuilder temp = new StringBuilder(1024);
            if (GetPrivateProfileString(Section, Key, sdef, temp, 1024, filePath) != 0)
                return temp.ToString().Trim().TrimEnd(',');
            return string.Empty;
        }

    }

    /// <summary>
    /// Holds one opened shapefile together with its display settings and the offset, angle and
    /// center used to place its coordinates; ConvertToShape builds the drawable shape and keeps it
    /// in Shape.
    /// </summary>
    public class ShpFileData : IFileData
    {

        /// <summary>
        /// 转换后的图形
        /// </summary>
        public BaseShape Shape { get; set; }

        /// <summary>
        /// 该图幅的矢量数据
        /// </summary>
        public Shapefile ShapeData { get; set; }

        /// <summary>
        /// 要着的色
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// 要素个数
        /// </summary>
        public int RecordNum => ShapeData?.Attributes?.NumRecords ?? 1;

        /// <summary>
        /// 显示顺序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 图层名称
        /// </summary>
        public string LayerName => ShapeData?.Name ?? "";

        /// <summary>
        /// 要旋转的角度
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// 偏移值
        /// </summary>
        public BasePoint OffestPointF { get; set; }

        /// <summary>
        /// 图幅的图心 用来做矩阵的偏移的锚点
        /// </summary>
        public BasePoint CenterPt { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Check { get; set; } = true;

        /// <summary>
        /// Each instance gets a random color on construction; CreateRandColor pauses for 0 to 49
        /// ms, so building many items takes noticeable time.
        /// </summary>
        public ShpFileData()
        {
            Color = CreateRandColor();
        }

        /// <summary>
        /// 转换为成图需要的图形数据结构
        /// </summary>
        /// <returns></returns>
        public BaseShape ConvertToShape(int order)
        {
            // Order grows by order on each call rather than being set, so a new item called twice
            // with 2 ends at 4.
            this.Order += order;
            UnionShape uShape = new UnionShape();
            uShape.bOrder = this.Order;
            uShape.bShow = this.Check;
            uShape.ListShapes = new List<BaseShape>();
            if (ShapeData != null)
            {
                // An Unspecified feature type yields null instead of a shape; a file with no
                // features yields an empty UnionShape.
                if (ShapeData.FeatureType == DotSpatial.Topology.FeatureType.Unspecified)
                {
                    return null;
                }
                if (ShapeData.Features.Count > 0)
                {
                    foreach (var itemFeature in ShapeData.Features)
                    {
                        // A failing feature is reported through ExceptionHelper and skipped, so
                        // the union still holds the shapes of the other features.
                        try
                        {
                            switch (ShapeData.FeatureType)
                            {
                                case DotSpatial.Topology.FeatureType.Point:
                                    // Each coordinate of a point feature becomes its own
                                    // BasePoint, tagged with the same layer info and color as the
                                    // line and plane shapes.
                                    foreach (var point in itemFeature.Coordinates)
                                    {

                                        MapCore.BasePoint item = new BasePoint(point.X, point.Y);
                                        Translate(item);
                                        item.bShow = Check;
                                        item.bLock = true;
                                        item.locationLayer = new MapCore.LayerInfo()
                                        {
                                            LayerID = -9999,
                                            LayerName = ShapeData.Name
                                        };
                                        item.nameLayer = new MapCore.LayerInfo()
                                        {
                                            LayerID = -9999,
                                            LayerName = ShapeData.Name
                                        };
                                        item.ShapeColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(Color);
                                        uShape.ListShapes.Add(item);
                                    }
                                    break;
                                case DotSpatial.Topology.FeatureType.Line:
                                    CreateLine(itemFeature, ref uShape);
                                    break;
                                case DotSpatial.Topology.FeatureType.Polygon:
                                    CreatePolygon(itemFeature, ref uShape);
                                    break;
                                // Multipoint features, like any type not listed, add no shapes.
                                case DotSpatial.Topology.FeatureType.MultiPoint:
                                    break;
                            }
                        }
                        catch (Exception c)
                        {
                            var current = string.Format("{0}:{1}-{2}", MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                MethodBase.GetCurrentMethod().Name, c.Message);
                            ExceptionHelper.Intance.FailOperation(current, c);
                        }
                    }
                }
            }

            Shape = uShape;
            return Shape;
        }

        /// <summary>
        /// 开始偏移和旋转
        /// </summary>
        /// <param name="basePoint"></param>
        public void Translate(MapCore.BasePoint basePoint)
        {
            // The shift comes before the rotation, so the already shifted point is turned about
            // CenterPt; with no CenterPt nothing is rotated, whatever Angle holds.
            if (OffestPointF != null)
            {
                basePoint.Translation(OffestPointF.X, OffestPointF.Y);
            }
            if (CenterPt != null)
            {
                basePoint.Rotation(CenterPt, Angle);
            }
        }

        private void CreateLine(IFeature feature, ref UnionShape us)
        {
            /*** 加载多段线   ***/

            var line = feature.BasicGeometry as DotSpatial.Topology.MultiLineString;
            // A MultiLineString yields one MultiLine per part; any other geometry becomes a single
            // line over the feature's coordinates.
            if (line != null)
            {
                if (line.Geometries != null && line.Geometries.Length > 0)
                {
                    foreach (var item in line.Geometries)
                    {
                        us.ListShapes.Add(CreateMultiLine(item));
                    }
                }
            }
            else
            {
                us.ListShapes.Add(CreateMultiLine(feature));
            }
        }

        private MultiLine CreateMultiLine(DotSpatial.Topology.IBasicGeometry geo)
        {
            MultiLine multiLine = new MultiLine();
            multiLine.bOrder = Order;
            multiLine.bShow = Check;
            multiLine.bLock = true;
            multiLine.locationLayer = new MapCore.LayerInfo()
            {
                LayerID = -9999,
                LayerName = ShapeData.Name
            };
            multiLine.nameLayer = new MapCore.LayerInfo()
            {
                LayerID = -9999,
                LayerName = ShapeData.Name
            };
            multiLine.ShapeColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(Color);
            // A geometry without coordinates gives a MultiLine initialised with an empty point
            // list.
            List<BasePoint> pointList = new List<BasePoint>();

            //依次读取线记录 点为用中心点做锚点的坐标  
            if (geo.Coordinates?.Count > 0)
            {
                foreach (var point in geo.Coordinates)
                {
                    var p = new BasePoint(point.X, point.Y);
                    //用so的方式进行旋转和偏移
                    Translate(p);
                    pointList.Add(p);
                }
            }
            multiLine.InitPoints(pointList);
            return multiLine;
        }

        private void CreatePolygon(IFeature feature, ref UnionShape us)
        {
            // A MultiPolygon is split into its polygons, and each becomes its own PlaneShape in
            // the union.
            if (feature.BasicGeometry is DotSpatial.Topology.MultiPolygon polygon)
            {
                if (polygon.Geometries != null && polygon.Geometries.Length > 0)
                {
                    foreach (DotSpatial.Topology.Polygon item in polygon.Geometries)
                    {
                        CreatePolygon(item, ref us);
                    }
                }
            }
            else
            {
                CreatePolygon(feature.BasicGeometry as DotSpatial.Topology.Polygon, ref us);
            }
        }

        /// <summary>
        /// The shell becomes the plane's outline MultiLine. Each hole becomes a separate inner
        /// PlaneShape with a single MultiLine, added to the plane's holes rather than to its
        /// outline list.
        /// </summary>
        private void CreatePolygon(DotSpatial.Topology.Polygon polygon, ref UnionShape us)
        {
            PlaneShape plane = new PlaneShape();
            plane.bOrder = Order;
            plane.bShow = Check;
            plane.bLock = true;
            plane.planeType = PlaneType.virtual_type;
            plane.bBlindFlag = false;
            plane.bLine = false;

            plane.locationLayer = new MapCore.LayerInfo()
            {
                LayerID = -9999,
                LayerName = ShapeData.Name
            };
            plane.nameLayer = new MapCore.LayerInfo()
            {
                LayerID = -9999,
                LayerName = ShapeData.Name
            };
            plane.ShapeColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(Color);
            plane.fillColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(Color);
            plane.listShapes = new List<BaseShape>();

            //开始读取记录 
            var totalPart = polygon.Shell;

            //读取第一条边框

            MultiLine multiLine = new MultiLine();
            List<BasePoint> pointListM = new List<BasePoint>();
            foreach (var point in totalPart.Coordinates)
            {
                //读取外边框点
                //转换格式
                var basePint = new BasePoint(point.X, point.Y);
                //用so的方式进行旋转和偏移
                Translate(basePint);
                pointListM.Add(basePint);
            }
            multiLine.InitPoints(pointListM);
            plane.listShapes.Add(multiLine);

            //是否有内置空洞
            if (polygon.Holes != null && polygon.Holes.Length > 0)
            {
                foreach (var itemPart in polygon.Holes)
                {
                    PlaneShape innerPlane = new PlaneShape();
                    innerPlane.bOrder = Order;
                    innerPlane.bShow = Check;
                    innerPlane.bLock = true;
                    innerPlane.planeType = PlaneType.virtual_type;
                    innerPlane.bBlindFlag = false;
                    innerPlane.bLine = false;

                    MultiLine multiLineInner = new MultiLine();
                    List<BasePoint> pointList = new List<BasePoint>();
                    var linePolygon = itemPart;
                    //读取内部空洞的点
                    foreach (var point in linePolygon.Coordinates)
                    {
                        //用so的方式进行旋转和偏移
                        var basePint = new BasePoint(point.X, point.Y);
                        Translate(basePint);
                        pointList.Add(basePint);
                    }
                    multiLineInner.InitPoints(pointList);
                    innerPlane.listShapes.Add(multiLineInner);
                    plane.holes.Add(innerPlane);
                }
            }
            us.ListShapes.Add(plane);
        }


        #region 生成随机颜色~ 色彩值柔和 色值相加不大于400
        /// <summary>
        /// 获取一个随机颜色
        /// </summary>
        /// <returns></returns>
        public Color CreateRandColor()
        {
            // Two generators are seeded from the low 32 bits of the clock's tick count, with a
            // random pause of 0 to 49 ms between them so the second seed is taken later; red comes
            // from the first and green from the second.
            System.Random redRandom = new System.Random(unchecked((int)System.DateTime.Now.Ticks));
            System.Threading.Thread.Sleep(redRandom.Next(50));
            System.Random greenRandom = new System.Random(unchecked((int)System.DateTime.Now.Ticks));
            int r = redRandom.Next(256);
            int g = greenRandom.Next(256);
            int redPlusGreen = r + g;
            // Blue is 400 minus red plus green, kept within 0..255: r=100, g=50 gives 250; r=30,
            // g=20 gives 350, capped to 255; r=250, g=200 gives 0.
            int b = (redPlusGreen > 400) ? 0 : 400 - redPlusGreen;
            b = b > 255 ? 255 : b;
            var tempColor = System.Drawing.Color.FromArgb(r, g, b);
            // With full alpha, ToArgb is negative, and its base-16 text is eight digits starting
            // with ff; Substring(2, 6) drops the alpha, so r=100, g=50, b=250 gives ff6432fa and
            // then #6432fa.
            return ColorHelper.StringToColor("#" + System.Convert.ToString(tempColor.ToArgb(), 16).PadLeft(8, '0').Substring(2, 6));
        }
        #endregion



    }

}
