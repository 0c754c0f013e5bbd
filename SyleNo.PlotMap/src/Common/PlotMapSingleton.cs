/*
 * Keeps the loaded map data for the whole process behind one lazily created instance. Airport and
 * airspace data sit in separate static fields, and each setter also makes its data the current
 * map, so CurrentMapData is whichever was set last. IsContainLayer consults only that current map.
 */
using System.Collections.Generic;
using System.Linq;
using SyleNo.PlotMap.MapModel;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.Common
{
    public class PlotMapSingleton
    {
        private static readonly object _lock = new object();

        private static PlotMapSingleton _Instance;

        private static BaseMapData _AirportMapData;

        private static BaseMapData _CurrentMapData;

        private static BaseMapData _AirSpaceMapData;


        /// <summary>
        /// 构造方法
        /// </summary>
        private PlotMapSingleton()
        {

        }
        public static PlotMapSingleton Instance
        {
            get
            {
                // Checked outside the lock to avoid locking once created, and again inside so two
                // racing threads still create a single instance.
                if (_Instance == null)
                {
                    lock (_lock)
                    {
                        if (_Instance == null)
                        {
                            _Instance = new PlotMapSingleton();
                        }
                    }
                }

                return _Instance;
            }
        }

        public void SetAirportMapData(BaseMapData data)
        {
            _AirportMapData = null;
            _AirportMapData = data;
            _CurrentMapData = data;
        }

        public BaseMapData AirportMapData
        {
            get
            {
                return _AirportMapData;
            }
        }

        public BaseMapData CurrentMapData
        {
            get
            {
                return _CurrentMapData;
            }
        }


        public void SetAirSpaceMapData(BaseMapData data)
        {
            _AirSpaceMapData = null;
            _AirSpaceMapData = data;
            _CurrentMapData = data;
        }


        public BaseMapData AirSpaceMapData
        {
            get
            {
                return _AirSpaceMapData;
            }
        }



        /// <summary>
        /// 判断当前Map里是否已经存在该图层
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public bool IsContainLayer(BaseLayer layer)
        {
            // Null when no map is current or it has no layer list; the method then returns false.
            List<LayerInfo> layerInfos = PlotMapSingleton.Instance.CurrentMapData?.LayerInfos?.ToList();

            if (layer != null)
            {
                // Only displayed layers count; a layer id of -1 never matches, and an entry
                // without an id becomes -100. Example: id 5 matches an entry with LayerId 5 and
                // IsDispaly true.
                if (layer.LayerId != -1 && layerInfos != null && layerInfos.Any(w => w.IsDispaly == true && (w.LayerId ?? -100) == layer.LayerId))
                {
                    return true;
                }
            }

            return false;
        }


    }
}
