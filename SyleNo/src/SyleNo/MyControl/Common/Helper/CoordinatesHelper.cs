/*
 * Converts between decimal degrees and degree, minute and second forms for coordinate display and
 * entry. GetLongitudeValue and GetLatitudeValue call GetDegreeMinuteSecond, which splits the
 * pipe-joined text from ChangeValue into three parts. They then fold seconds back into decimal
 * minutes and add a hemisphere letter. TimeToValue and ChangeToDu parse three strings back into
 * decimal degrees. ChangeToDFM builds its text by splitting the number's string form at the
 * decimal point. No state is kept between calls.
 */
using System;
using System.Collections;

namespace SyleNo.MyControl.Common.Helper
{
    /// <summary>
    /// 坐标换算工具类
    /// </summary>
    public static class CoordinatesHelper
    {

        /// <summary>
        /// 获取经度字符串值
        /// </summary>
        /// <param name="value">度数</param>
        /// <returns></returns>
        public static string GetLongitudeValue(double value)
        {
            var arr = GetDegreeMinuteSecond(value);
            if (arr == null)
            {
                return string.Empty;
            }
            if (arr.Count != 3)
            {
                return string.Empty;
            }
            // Minutes and seconds are read back from their string parts and merged as minutes plus
            // seconds/60, shown with one to six decimals. For example, -121.5 gives parts 121, 30
            // and 0, printed as 121°30.0' W. Only a strictly positive value gets E, so 0 shows W.
            return string.Format("{0}°{1:0.0#####}' {2}", arr[0], Convert.ToDouble(arr[1]) + Convert.ToDouble(arr[2]) / 60, value > 0 ? "E" : "W");
        }

        /// <summary>
        /// 获取纬度字符串值
        /// </summary>
        /// <param name="value">度数</param>
        /// <returns></returns>
        public static string GetLatitudeValue(double value)
        {
            var arr = GetDegreeMinuteSecond(value);
            if (arr == null)
            {
                return string.Empty;
            }
            if (arr.Count != 3)
            {
                return string.Empty;
            }
            // Same formatting as the longitude case, but the letter is N for positive values and S
            // otherwise, including 0.
            return string.Format("{0}°{1:0.0#####}' {2}", arr[0], Convert.ToDouble(arr[1]) + Convert.ToDouble(arr[2]) / 60, value > 0 ? "N" : "S");
        }

        /// <summary>
        /// 获取显示值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ArrayList GetDegreeMinuteSecond(double value)
        {
            ArrayList arrayList = new ArrayList();
            // The split depends on ChangeValue joining exactly three fields with '|'.
            var values = ChangeValue(value).Split('|');
            arrayList.Insert(0, values[0]);//度
            arrayList.Insert(1, values[1]);//分
            arrayList.Insert(2, values[2]);//秒
            return arrayList;
        }

        /// <summary>
        /// 把度拆分成度分秒
        /// </summary>
        /// <param name="degree"></param>
        /// <returns></returns>
        public static string ChangeValue(double degree)
        {
            // The sign is dropped so all three parts are non-negative. Callers pick the hemisphere
            // from the original sign.
            if (degree < 0)
            {
                degree = -degree;
            }
            // Example: 30.2525 has fraction 0.2525, giving about 15.15 minutes, so 15 whole
            // minutes. The leftover 0.15 × 60 gives about 9 seconds.
            double Minutes = (degree - (int)degree) * 60;
            double Seconds = (Minutes - (int)Minutes) * 60;
            // Seconds are rounded to ten decimals to drop binary noise such as 8.9999999999999
            // left by the subtractions.
            return string.Format("{0}|{1}|{2}", (int)degree, (int)Minutes, Math.Round(Seconds, 10));
        }

        /// <summary>
        /// 度分秒转成度数值
        /// </summary>
        /// <param name="Degrees">度</param>
        /// <param name="Minutes">分</param>
        /// <param name="Seconds">秒</param>
        /// <returns></returns>
        public static double TimeToValue(string Degrees, string Minutes, string Seconds)
        {
            double m_Degrees = 0d;
            double.TryParse(Degrees, out m_Degrees);
            double m_Minutes = 0d;
            double.TryParse(Minutes, out m_Minutes);
            double m_Seconds = 0d;
            double.TryParse(Seconds, out m_Seconds);
            // A part that fails to parse counts as 0. Example: "30", "15", "9" gives 30 + 0.25 +
            // 0.0025 = 30.2525. Minutes and seconds are always added, so "-30", "15" gives -29.75.
            return m_Degrees + m_Minutes / 60 + m_Seconds / 3600;
        }
        
        /// <summary>
		/// 换算度分秒格式
		/// </summary>
		/// <param name="Degrees">度</param>
		/// <param name="Minutes">分</param>
		/// <param name="Seconds">秒</param>
		/// <returns></returns>
		public static double ChangeToDu(string Degrees, string Minutes, string Seconds)
        {
            double m_Degrees = 0d;
            double.TryParse(Degrees, out m_Degrees);
            double m_Minutes = 0d;
            double.TryParse(Minutes, out m_Minutes);
            double m_Seconds = 0d;
            double.TryParse(Seconds, out m_Seconds);
            // Same arithmetic as TimeToValue, including zero for unparsable parts.
            return m_Degrees + m_Minutes / 60 + m_Seconds / 3600;
        }
        
        /// <summary>
		/// 换算为度分秒格式
		/// </summary>
		/// <param name="value">度</param>
		/// <returns></returns>
		public static string ChangeToDFM(double value)
        {
            if (value == 0)
            {
                return "0°0'0\"";
            }
            // Degrees are the text before the decimal point, and a minus sign stays there. The
            // fraction is rebuilt as "0." plus the digits after the point and multiplied by 60.
            // For 30.2525, this yields 30 degrees and fraction 0.2525, which becomes 15 minutes
            // with fraction 0.15 carried to seconds.
            string[] str = value.ToString().Split('.');
            string d = str[0];
            string m = "0";
            if (str.Length >= 2)
            {
                m = "0." + str[1];
            }
            string s = (SyleNo.Common.Convert.ToDecimal(m) * 60).ToString();
            string[] c = s.Split('.');
            string f = c[0];
            m = "0";
            if (c.Length >= 2)
            {
                m = "0." + c[1];
            }
            // Seconds keep whatever decimals the multiplication leaves and are not rounded.
            s = (SyleNo.Common.Convert.ToDecimal(m) * 60).ToString();
            return d + "°" + f + "'" + s + "\"";
        }
    }
}
