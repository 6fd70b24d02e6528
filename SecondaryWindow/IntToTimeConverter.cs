/*
 * WPF value converter that turns a minute count into an hours-and-minutes string.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace SecondaryWindow
{
    /// <summary>
    /// 残り分を表示するタイマーの数値を、時分形式の文字列に変換します。
    /// </summary>
    public class IntToTimeConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // 渡された値がnullを含む数値型かを判別
            int? Minutes = value as int?;
            string TimeString = "-- : --";
            // Any value that is not a boxed int, including null, keeps the placeholder; e.g. 125
            // gives 125/60 = 2 and 125%60 = 5, so "02 : 05".
            if (Minutes != null)
                TimeString = string.Format("{0:d2} : {1:d2}", (Minutes / 60), (Minutes % 60));

            return TimeString;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return new Object[] { Binding.DoNothing };
        }
    }
}
