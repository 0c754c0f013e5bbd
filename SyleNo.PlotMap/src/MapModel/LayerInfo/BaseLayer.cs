/*
 * Provides a layer's key/display pair, a shallow copy, and two methods that set which parts of a
 * shape are drawn. Each method checks whether this layer's id appears among displayed LayerInfo
 * entries. It then applies that result to the parts of a UnionShape or MultiLine, while the shape
 * itself is always switched on.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common.Common.Enums;
using SyleNo.Model;

namespace SyleNo.PlotMap.MapModel.LayerInfo
{
    [Serializable]
    public class BaseLayer : BaseLayerModel, ICloneable
    {
        [JsonIgnore]
        public override string Key => LayerId == null ? "-1" : LayerId.ToString();

        [JsonIgnore]
        public override string Value => LayerName;

        [DisplayName("名字")]
        [JsonProperty("layerName")]
        public override string LayerName { get; set; }

        public override StateType State { get; set; } = StateType.Normal;


        public virtual object Clone()
        {
            // MemberwiseClone copies fields shallowly, so reference-typed members are shared
            // between the original and the copy.
            return this.MemberwiseClone();
        }


        public void SharpLocationVisible(BaseShape shape, List<SyleNo.PlotMap.MapModel.LayerInfo.LayerInfo> bases)
        {
            // True only when bases is non-null and an entry with the same LayerId has IsDispaly
            // set. For example, LayerId 5 with a matching entry whose IsDispaly is false gives
            // false.
            bool isVisible = bases == null ? false : bases.Where(w => LayerId != null && w.IsDispaly && w.LayerId.Value == LayerId.Value).Any();

            // The outer shape is forced visible; only its child parts follow isVisible. Shapes of
            // other types get no further change.
            shape.bShow = true;

            if (shape is UnionShape shapes)
            {
                shapes.ListShapes.ForEach(f => f.bShow = isVisible);
            }
            else if (shape is MultiLine lines)
            {
                lines.Lines.ForEach(f => f.bShow = isVisible);
            }
        }

        public void SharpTextVisible(BaseShape shape, List<SyleNo.PlotMap.MapModel.LayerInfo.LayerInfo> bases)
        {
            bool isVisible = bases == null ? false : bases.Where(w => LayerId != null && w.IsDispaly && w.LayerId.Value == LayerId.Value).Any();

            // Same rule as SharpLocationVisible, applied to name labels instead of geometry.
            shape.bShowName = true;

            if (shape is UnionShape shapes)
            {
                shapes.ListShapes.ForEach(f => f.bShowName = isVisible);
            }
            else if (shape is MultiLine lines)
            {
                lines.Lines.ForEach(f => f.bShowName = isVisible);
            }
        }
    }
}
