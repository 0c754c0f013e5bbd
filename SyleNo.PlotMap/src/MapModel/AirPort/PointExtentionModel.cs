using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 点位拓展模型
    /// </summary>
    public class PointExtentionModel : BaseDal
    {
        /// <summary>
        /// 灯光数量
        /// </summary>
        public int LightNum { get; set; }

        /// <summary>
        /// 角度
        /// </summary>
        public double Degree { get; set; }

        /// <summary>
        /// 弧度
        /// </summary>
        public double Radian { get; set; }

        /// <summary>
        /// 灯光间距
        /// </summary>
        public double LightSpan { get; set; }

        /// <summary>
        /// 初始点
        /// </summary>
        public BasePointInfo StartP { get; set; }

        /// <summary>
        /// 结束点
        /// </summary>
        public BasePointInfo EndP { get; set; }

        /// <summary>
        /// 灯光类型Id
        /// </summary>
        public int LampTypeId { get; set; }

        /// <summary>
        /// 线型
        /// </summary>
        public LineTypeEnum LineType { get; set; }

        /// <summary>
        /// 灯光排布方向
        /// </summary>
        public SweepDirectionEnum SweepDir { get; set; }
    }
}
