using System;
using System.Collections.Generic;
using System.Linq;
using MapCore;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.AirSpace;

namespace MapExample
{
    /// <summary>
    /// 地图模型示例：从地图数据服务（SystemConfig.json 所指的地址）读取机场 1 与空域 1，
    /// 生成图形列表并打印，移动一个点并保存，重新读取后打印变化，最后读取底图 shp 文件
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("== Airport 1");
            AirPortData airport = LoadAirport(1);
            MapDefine airportMap = airport.GetMapDefine();
            Print(airportMap);

            PointInfo point = airport.PointInfos.First();
            Console.WriteLine("Point {0} at ({1}, {2}); moving it 25 m east", point.PointName, point.PointX, point.PointY);
            point.Move(25, 0, 1);
            BaseResultEnt saved = point.SaveData(point);
            Console.WriteLine("Saved: {0} {1}", saved.ResultFlg, saved.ResultMsg);

            PointInfo reloaded = LoadAirport(1).PointInfos.First(f => f.PointId == point.PointId);
            Console.WriteLine("Reloaded {0} at ({1}, {2})", reloaded.PointName, reloaded.PointX, reloaded.PointY);

            Console.WriteLine();
            Console.WriteLine("== Airspace 1");
            BaseResultEnt result = new AirSpaceData().GetDataList<AirSpaceData>(new AbstractBaseDal { Name = "1" });
            AirSpaceData airspace = (AirSpaceData)result.ResultData;
            airspace.SetAirport(1);
            airspace.LayerInfos = airspace.GetLayerInfos(1);
            PlotMapSingleton.Instance.SetAirSpaceMapData(airspace);
            Print(airspace.GetMapDefine());

            Console.WriteLine();
            Console.WriteLine("== Base map ({0})", BaseMapProduct.baseFolder);
            List<Layer> layers = BaseMapProduct.LoadBaseMap();
            foreach (Layer layer in layers)
            {
                Console.WriteLine("{0}: {1} records of {2}", layer.Name, layer.Records.Rows.Count, layer.GeoType.Name);
            }
            Console.WriteLine("{0} layers", layers.Count);
            return saved.ResultFlg && reloaded.PointX == point.PointX ? 0 : 1;
        }

        /// <summary>
        /// 读取机场地面图及其图层，并设为当前地图
        /// </summary>
        private static AirPortData LoadAirport(int airportId)
        {
            BaseResultEnt result = new AirPortData().GetDataList<AirPortData>(new AbstractBaseDal { Name = airportId.ToString() });
            AirPortData airport = (AirPortData)result.ResultData;
            airport.SetAirport(airportId);
            airport.LayerInfos = airport.GetLayerInfos(airportId);
            PlotMapSingleton.Instance.SetAirportMapData(airport);
            return airport;
        }

        /// <summary>
        /// 图形的名称；组合图形另列其子图形的类型与数量
        /// </summary>
        private static string Describe(BaseShape shape)
        {
            string name = new[] { (shape as IBaseDal)?.Value, shape.name, shape.nameLayer?.LayerName }.FirstOrDefault(f => !string.IsNullOrEmpty(f));
            if (!(shape is UnionShape union) || union.ListShapes.Count == 0)
            {
                return name;
            }
            name = name ?? union.ListShapes[0].nameLayer?.LayerName;
            return name + " (" + string.Join(" ", union.ListShapes.GroupBy(g => g.GetType().Name).Select(s => s.Key + " x" + s.Count())) + ")";
        }

        /// <summary>
        /// 按图形类型打印数量与名称
        /// </summary>
        private static void Print(MapDefine mapDefine)
        {
            foreach (var group in mapDefine.ListShapes.GroupBy(g => g.GetType().Name))
            {
                Console.WriteLine("{0,-20} {1,3}: {2}", group.Key, group.Count(), string.Join(", ", group.Select(Describe)));
            }
            Console.WriteLine("{0} shapes, {1} shown", mapDefine.ListShapes.Count, mapDefine.ListShapes.Count(c => c.bShow));
        }
    }
}
