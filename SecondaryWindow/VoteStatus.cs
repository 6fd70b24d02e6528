/*
 * Holds the UI state of the voting screen for WPF binding, and turns pairs of flags into a
 * Visibility. VoteStatus keeps two parallel sets of values, one for the check-in phase and one for
 * the vote phase: whether a minute timer is used, whether that timer is shown, the minutes left, a
 * count and whether the count is shown. Each setter stores its value and then raises
 * PropertyChanged with the property's name. BooleanToVisibilityMultiConverter reads two bound
 * booleans and the binding's converter parameter, returning Visible only when both booleans are
 * true and the parameter's Visibility otherwise.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SecondaryWindow
{
    /// <summary>
    /// 投票画面におけるUIの状態を表すためのクラス
    /// </summary>
    public class VoteStatus : INotifyPropertyChanged
    {
        #region バインディングに用いるプロパティに対する実装
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached, because invoking a null delegate
        /// throws.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion

        /// <summary>
        /// Check-in phase fields; each backs the property of matching name below and holds false or
        /// zero until set.
        /// </summary>
        private bool isCheckInUseTime;
        private bool isCheckInTimeVisible;
        private int checkInTimeCount;
        private int checkInCount;
        private bool isCheckInCountVisible;

        /// <summary>
        /// Vote phase fields mirror the check-in fields one for one, with the same meanings and
        /// defaults.
        /// </summary>
        private bool isVoteUseTime;
        private bool isVoteTimeVisible;
        private int voteTimeCount;
        private int voteCount;
        private bool isVoteCountVisible;

        #region SecondWindow.xaml の投票画面バインディングプロパティ
        /// <summary>
        /// 投票受付画面が1分単位のタイマーを使うか
        /// </summary>
        public bool IsCheckInUseTime
        {
            get { return isCheckInUseTime; }
            set
            {
                isCheckInUseTime = value;
                OnPropertyChanged("IsCheckInUseTime");
            }
        }

        /// <summary>
        /// 投票受付画面が1分単位のタイマーを使う場合、タイマーを表示するか
        /// </summary>
        public bool IsCheckInTimeVisible
        {
            get { return isCheckInTimeVisible; }
            set
            {
                isCheckInTimeVisible = value;
                OnPropertyChanged("IsCheckInTimeVisible");
            }
        }

        /// <summary>
        /// 投票受付画面における、残り時間（分）
        /// </summary>
        public int CheckInTimeCount
        {
            get { return checkInTimeCount; }
            // No range check is made: zero or negative minutes are stored and announced as given.
            set
            {
                checkInTimeCount = value;
                OnPropertyChanged("CheckInTimeCount");
            }
        }

        /// <summary>
        /// 投票受付画面におけるカウント値
        /// </summary>
        public int CheckInCount
        {
            get { return checkInCount; }
            // The count is stored as given; whether it appears is governed separately by
            // IsCheckInCountVisible.
            set
            {
                checkInCount = value;
                OnPropertyChanged("CheckInCount");
            }
        }

        /// <summary>
        /// 投票受付画面におけるカウント値を表示するか
        /// </summary>
        public bool IsCheckInCountVisible
        {
            get { return isCheckInCountVisible; }
            set
            {
                isCheckInCountVisible = value;
                OnPropertyChanged("IsCheckInCountVisible");
            }
        }

        /// <summary>
        /// 投票画面が1分単位のタイマーを使うか
        /// </summary>
        public bool IsVoteUseTime
        {
            get { return isVoteUseTime; }
            set
            {
                isVoteUseTime = value;
                OnPropertyChanged("IsVoteUseTime");
            }
        }

        /// <summary>
        /// 投票画面が1分単位のタイマーを使う場合、タイマーを表示するか
        /// </summary>
        public bool IsVoteTimeVisible
        {
            get { return isVoteTimeVisible; }
            set
            {
                isVoteTimeVisible = value;
                OnPropertyChanged("IsVoteTimeVisible");
            }
        }

        /// <summary>
        /// 投票画面の分単位のタイマーにおける、残り時間（分）
        /// </summary>
        public int VoteTimeCount
        {
            get { return voteTimeCount; }
            // Like CheckInTimeCount, this accepts any int and notifies on every assignment, even a
            // repeated value.
            set
            {
                voteTimeCount = value;
                OnPropertyChanged("VoteTimeCount");
            }
        }

        /// <summary>
        /// 投票画面におけるカウント値
        /// </summary>
        public int VoteCount
        {
            get { return voteCount; }
            set
            {
                voteCount = value;
                OnPropertyChanged("VoteCount");
            }
        }

        /// <summary>
        /// 投票画面におけるカウント値を表示するか
        /// </summary>
        public bool IsVoteCountVisible
        {
            get { return isVoteCountVisible; }
            set
            {
                isVoteCountVisible = value;
                OnPropertyChanged("IsVoteCountVisible");
            }
        }
        #endregion
    }

    /// <summary>
    /// 画面状態と、表面に実際に表示してよい設定とが両方Trueの場合のみVisibility.Visibleを返す
    /// </summary>
    public class BooleanToVisibilityMultiConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Needs at least two values and a boxed Visibility parameter; fewer values throw
        /// IndexOutOfRangeException, and a null or non-Visibility parameter fails when unboxed.
        /// </summary>
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The as-cast yields null for anything that is not a boxed bool, such as
            // DependencyProperty.UnsetValue while a binding is still unresolved.
            bool? DisplayStatus = values[0] as bool?;
            bool? CheckInSetting = values[1] as bool?;
            Visibility DefVisibility = (Visibility)parameter;
            // An unresolved input falls back to the parameter, e.g. Collapsed or Hidden, instead
            // of showing the element.
            if (DisplayStatus == null || CheckInSetting == null)
                return DefVisibility;

            // Example: (true, true) gives Visible, while (true, false), (false, true) or (false,
            // false) give the parameter value.
            if (DisplayStatus == true && CheckInSetting == true)
                return Visibility.Visible;
            return DefVisibility;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            return new Object[] { System.Windows.Data.Binding.DoNothing };
        }
    }
}
