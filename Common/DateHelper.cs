/*
 * Two independent date helpers: one tests whether a date falls on a weekend, and the other maps a
 * day number to a Chinese weekday name.
 */
using System;

namespace Common
{
    public class DateHelper
    {
        /// <summary>
        /// 判断时间是否为周末
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool IsWeekEnd(DateTime dt)
        {
            bool isWeekEnd = false;
            // Enum names do not depend on culture, so this string comparison matches only Saturday
            // and Sunday.
            if (dt.DayOfWeek.ToString() == "Saturday" || dt.DayOfWeek.ToString() == "Sunday")
            {
                isWeekEnd = true;
            }
            return isWeekEnd;
        }
        /// <summary>
        /// 中文周几输出
        /// </summary>
        /// <returns></returns>
        public static string GetWeekName(int num)
        {
            string myshow = "";
            // The numbering runs from Monday=1 to Sunday=7, unlike DayOfWeek, where Sunday is 0.
            switch (num)
            {
                case 1:
                    myshow = "星期一";
                    break;
                case 2:
                    myshow = "星期二";
                    break;
                case 3:
                    myshow = "星期三";
                    break;
                case 4:
                    myshow = "星期四";
                    break;
                case 5:
                    myshow = "星期五";
                    break;
                case 6:
                    myshow = "星期六";
                    break;
                case 7:
                    myshow = "星期天";
                    break;
                // Any other number, including 0, returns Monday rather than failing.
                default:
                    myshow = "星期一";
                    break;
            }
            return myshow;
        }
    }

}
