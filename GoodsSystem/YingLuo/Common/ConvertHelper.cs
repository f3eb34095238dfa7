using System;
using System.Globalization;
using PELDEREN;

namespace YingLuo.Common
{
    /// <summary>
    /// 类型转换：空值与无法转换的文本一律给默认值，从不抛出异常
    /// </summary>
    public static class ConvertHelper
    {
        public static string GetString(object obj)
        {
            return PubData.getString(obj);
        }

        public static int GetInteger(object obj)
        {
            return PubData.StrToInt(GetString(obj).Trim());
        }

        public static double GetDouble(object obj)
        {
            double d;
            double.TryParse(GetString(obj).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            return d;
        }

        public static decimal GetDecimal(object obj)
        {
            decimal d;
            decimal.TryParse(GetString(obj).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            return d;
        }

        /// <summary>
        /// yyyy-MM-dd，魔方查询地址的路径段用它
        /// </summary>
        public static string GetShortDateString(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static DateTime GetDateTime(object obj)
        {
            DateTime dt;
            return DateTime.TryParse(GetString(obj), out dt) ? dt : DateTime.MinValue;
        }
    }
}
