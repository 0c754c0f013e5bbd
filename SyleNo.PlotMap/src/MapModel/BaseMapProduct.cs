/*
 * Loads every .shp file that sits directly in the Resources\Map folder under the application's
 * base directory, turning each into a Layer through one ShpMapFactory. A failure on one file is
 * reported to ExceptionHelper.Intance.FailOperation and is not rethrown by this method, so that
 * file is left out and the list can be shorter than the file count. A missing folder gives an
 * empty list. An error outside the per-file step is reported and then thrown again to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MapCore;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 具体地图类
    /// </summary>
    public class BaseMapProduct
    {
        /// <summary>
        /// 手工图形
        /// </summary>
        public static readonly string baseFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources\\Map");

        /// <summary>
        /// 加载手工图形 
        /// </summary>
        public static List<Layer> LoadBaseMap()
        {
            try
            {
                var layers = new List<Layer>();
                if (Directory.Exists(baseFolder))
                {
                    // 获取目录下后缀名为shp的文件
                    var files = Directory.GetFiles(baseFolder, "*.shp", SearchOption.TopDirectoryOnly);

                    if (files != null && files.Count() > 0)
                    {
                        // A single factory instance reads all files in the order
                        // Directory.GetFiles returns them. Subfolders are not searched because of
                        // TopDirectoryOnly.
                        ShpMapFactory factory = new ShpMapFactory();
                        foreach (string file in files)
                        {
                            try
                            {
                                layers.Add(factory.ReadFile(file));

                            }
                            catch (Exception e)
                            {

                                // The message is the declaring type's full name, a colon, the
                                // method name, a dash and the exception text, for example
                                // SyleNo.PlotMap.MapModel.BaseMapProduct:LoadBaseMap-<message>.
                                String errorMsg = String.Format("{0}:{1}-{2}",
                                MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                MethodBase.GetCurrentMethod().Name, e.Message);

                                // The catch does not rethrow, so unless FailOperation throws, the
                                // loop goes on to the next file.
                                ExceptionHelper.Intance.FailOperation(errorMsg, e);
                            }
                        }
                    }

                }

                return layers;
            }
            catch (Exception e)
            {
                String errorMsg = String.Format("{0}:{1}-{2}",
                    MethodBase.GetCurrentMethod().DeclaringType.FullName,
                    MethodBase.GetCurrentMethod().Name, e.Message);
                ExceptionHelper.Intance.FailOperation(errorMsg, e);

                // After reporting, the same exception object is thrown on to the caller.
                throw e;
            }
        }
    }
}
