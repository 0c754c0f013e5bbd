/*
 * Geometry loaded from a folder into a list of file records.
 */
using System.Collections.Generic;

namespace SyleNo.PlotMap.MapModel
{
    public interface IExternalGeometry
    {
        List<IFileData> FileData { get; set; }

        void Load(string folder);
    }
}
