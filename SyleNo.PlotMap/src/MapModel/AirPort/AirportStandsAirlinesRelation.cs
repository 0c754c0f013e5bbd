/*
 * Opt-in JSON model that declares no serialized members here; Clone returns a copy of the
 * instance.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 停机位航空公司关系表
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    [Description("停机位航空公司关系表")]
    public class AirportStandsAirlinesRelation
    {
        /// <summary>
        /// 复制
        /// </summary>
        public AirportStandsAirlinesRelation Clone()
        {
            // MemberwiseClone makes a shallow copy.
            return (AirportStandsAirlinesRelation)MemberwiseClone();
        }
    }
}
