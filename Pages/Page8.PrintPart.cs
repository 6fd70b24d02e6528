/*
 * Holds the controls used for printing and defines WPF binding converters that turn meeting and
 * proposal data into the brushes, selection indices, labels, visibility, icon paths and summary
 * text a page shows. The converters share no state and each call depends only on its inputs.
 * Multi-value converters read their inputs by fixed position, so the order of bindings in the
 * markup must match the indices used here. Inputs are unboxed with "as" to nullable types, so a
 * value of the wrong boxed type, such as an int where a byte is expected, is treated as null. All
 * but two converters return Binding.DoNothing or the unchanged value from ConvertBack.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;
using CommonModule;
using EF_DAL;
using System.Globalization;
using Helper;
using System.Windows.Media.Effects;


namespace Pages
{
    #region Print Helper Control
    /// <summary>
    /// Plain holder of references to the grid, chart, legend panel and result text blocks used for
    /// printing; it has no behaviour, so the caller must fill every field it later reads.
    /// strPrintFrom starts as an empty string rather than null.
    /// </summary>
    public class PrintConfigControl
    {
        public Grid GridPrint;
        public Chart chart;
        public ResourceDictionary resourceDictionary;
        public TextBlock textBlockTitle;
        public TextBlock textBlockDetail;
        public StackPanel stackPanelLegend;
        public Grid gridResultText;
        public Grid gridResultChart;
        public TextBlock textBlockFinishTime;
        public TextBlock textBlockCheckInCount;
        public TextBlock textBlockVoteCount;
        public TextBlock textBlockVotePass;
        public string strPrintFrom = "";
    }
    #endregion

    #region Converters

    /// <summary>
    /// Shows a saved flag as a colour: only a boxed true gives LimeGreen, while false, null or any
    /// non-bool value gives Crimson.
    /// </summary>
    public class IsSavedToColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isSaved = value as bool?;
            if (isSaved == true)
                return System.Windows.Media.Brushes.LimeGreen;
            return System.Windows.Media.Brushes.Crimson;
        }

        /// <summary>
        /// The brush is passed back unchanged rather than being turned back into a flag.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Maps a nullable flag to a selector index: null gives -1, which selects nothing, false gives
    /// 0 and true gives 1.
    /// </summary>
    public class BooleanToSelectedIndexConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var boolValue = value as bool?;
            if (boolValue == null)
            {
                return -1;
            }
            else if (boolValue == false)
            {
                return 0;
            }
            else if (boolValue == true)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Inverse of Convert: index 0 gives false and 1 gives true. Any other index, including -1,
        /// or a value that is not a boxed int gives null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var indValue = value as int?;
            if (indValue == 0)
            {
                return false;
            }
            else if (indValue == 1)
            {
                return true;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// values[0] says whether the item is an election (true) or a plain vote (false), and values[1]
    /// is the mode byte, which is read only for elections. For example, true with mode 2 gives
    /// "Election 3-5", and true with mode 7 gives "Unknown". Fewer than two values throws.
    /// </summary>
    public class ModeToStringConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isProposal = values[0] as bool?;
            var modeValue = values[1] as byte?;
            if (isProposal == false)
            {
                return "Vote";
            }
            else if (isProposal == true)
            {
                if (modeValue == 0)
                {
                    return "Election 1-3";
                }
                else if (modeValue == 1)
                {
                    return "Election 1-5";
                }
                else if (modeValue == 2)
                {
                    return "Election 3-5";
                }
                else if (modeValue == 3)
                {
                    return "Election 5-5";
                }
                else
                {
                    return "Unknown";
                }
            }
            else
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// Returning DoNothing leaves every source property unchanged.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[1] { System.Windows.Data.Binding.DoNothing };
        }
    }

    /// <summary>
    /// Expects four values in order: the admin flag, the take-part flag, the vote rate byte and the
    /// take-part rate byte. A rate string is produced only when the admin flag is false, the
    /// take-part flag is true and the take-part rate is 0 or 1; every other combination gives "Not
    /// Available". Example: vote rate 50 with take-part rate 1 gives "50%(Favour/Present)".
    /// </summary>
    public class ModeToVoteRateConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isAdmin = values[0] as bool?;
            var isTakePartGM = values[1] as bool?;
            var voteRate = values[2] as byte?;
            var takePartRate = values[3] as byte?;
            string returnString = "Not Available";
            if (isAdmin == false)
            {
                if (isTakePartGM == true)
                {
                    if (takePartRate == 0)
                    {
                        returnString = string.Format("{0:d}%(Favour/Attendee)", voteRate);
                    }
                    else if (takePartRate == 1)
                    {
                        returnString = string.Format("{0:d}%(Favour/Present)", voteRate);
                    }
                }
            }

            return returnString;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[1] { System.Windows.Data.Binding.DoNothing };
        }
    }

    /// <summary>
    /// Builds a legend label for the slot given by the ConverterParameter, which must be a boxed
    /// byte. Otherwise parameterValue is null and the result is ": " for a vote or "Unknown3 : "
    /// for an election. For a vote, slots 1, 2, 3 and 6 are Yes, No, Abstain and Remain. For an
    /// election, slots 1 to 3 always name a candidate, while lower or higher slots below 6 do so
    /// only in modes 1 to 3.
    /// </summary>
    public class ModeToLegendConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isProposal = values[0] as bool?;
            var modeValue = values[1] as byte?;
            var candidate = values[2] as string;
            var parameterValue = parameter as byte?;
            string strReturn = "Unknown1";
            if (isProposal == false)
            {
                switch (parameterValue)
                {
                    case 1:
                        strReturn = "Yes";
                        break;
                    case 2:
                        strReturn = "No";
                        break;
                    case 3:
                        strReturn = "Abstain";
                        break;
                    case 6:
                        strReturn = "Remain";
                        break;
                    default:
                        strReturn = "";
                        break;
                }
            }
            else if (isProposal == true)
            {
                if (parameterValue >= 1 && parameterValue <= 3)
                {
                    // A candidate of exactly "" gets a placeholder built from the parameter, so
                    // slot 2 gives "[Candidate2]". A null candidate is not caught here and becomes
                    // an empty label after the suffix is added.
                    if (candidate == "")
                    {
                        strReturn = "[Candidate" + parameter.ToString() + "]";
                    }
                    else
                    {
                        strReturn = candidate;
                    }
                }
                else if (parameterValue < 6)
                {
                    // Mode 0 hides the extra slots by giving them an empty label. Slot 0 also
                    // reaches this branch because it is below 6.
                    if (modeValue == 1 || modeValue == 2 || modeValue == 3)
                    {
                        if (candidate == "")
                        {
                            strReturn = "[Candidate" + parameter.ToString() + "]";
                        }
                        else
                        {
                            strReturn = candidate;
                        }
                    }
                    else if (modeValue == 0)
                    {
                        strReturn = "";
                    }
                    else
                    {
                        strReturn = "Unknown2";
                    }
                }
                else if (parameterValue == 6)
                {
                    strReturn = "Remain";
                }
                else
                {
                    strReturn = "Unknown3";
                }
            }
            else
            {
                strReturn = "Unknown3";
            }

            // The suffix is always appended, so empty labels come out as " : ". For example, an
            // election slot 4 in mode 0 gives " : ".
            strReturn = strReturn + " : ";

            return strReturn;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[1] { System.Windows.Data.Binding.DoNothing };
        }
    }


    /// <summary>
    /// Uses the same slot rules as ModeToLegendConverter, with a byte ConverterParameter as the
    /// slot. For a vote, slots 1, 2, 3 and 6 are visible. For an election, slots 1 to 3 are
    /// visible, other slots below 6 are visible only in modes 1 to 3, and slot 6 is collapsed. A
    /// missing or non-byte parameter, or a null flag, leaves the element collapsed.
    /// </summary>
    public class ModeToVisibilityConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isProposal = values[0] as bool?;
            var modeValue = values[1] as byte?;
            var candidate = parameter as byte?;
            System.Windows.Visibility retVisibility = System.Windows.Visibility.Collapsed;
            if (isProposal == false)
            {
                if (candidate == 1 || candidate == 2 || candidate == 3 || candidate == 6)
                {
                    retVisibility = Visibility.Visible;
                }
            }
            else if (isProposal == true)
            {
                if (candidate >= 1 && candidate <= 3)
                {
                    retVisibility = Visibility.Visible;
                }
                else if (candidate < 6)
                {
                    if (modeValue == 1 || modeValue == 2 || modeValue == 3)
                    {
                        retVisibility = Visibility.Visible;
                    }
                }
                else if (candidate == 6)
                {
                    retVisibility = Visibility.Collapsed;
                }
            }

            return retVisibility;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[1] { System.Windows.Data.Binding.DoNothing };
        }
    }

    /// <summary>
    /// Returns an icon path as a string rather than an ImageSource, so the target property must
    /// accept a string through type conversion. Null gives an empty string.
    /// </summary>
    public class IsVoteOrElectToImageSourceConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isProposal = value as bool?;
            if (isProposal == null)
            {
                return "";
            }
            else if (isProposal == false)
            {
                return "/Pages;component/Resources/Icons/Vote.png";
            }
            else
            {
                return "/Pages;component/Resources/Icons/Elect.png";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Expects two boxed shorts, the attendee count followed by the present count. The absent count
    /// is their difference and is not clamped at zero. Example: 120 and 95 give "Attendee: 120,
    /// Present: 95, Absent: 25".
    /// </summary>
    public class CheckInCountToStringConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var attendeeCount = values[0] as short?;
            var presentCount = values[1] as short?;
            int? absentCount;
            string retString;
            if (attendeeCount == null || presentCount == null)
            {
                return "";
            }
            else
            {
                // Lifted arithmetic on short? produces int?, and the cast below is safe because
                // both operands were checked for null above.
                absentCount = attendeeCount - presentCount;
                retString = string.Format("Attendee: {0:d}, Present: {1:d}, Absent: {2:d}", attendeeCount.Value, presentCount.Value, (int)absentCount);
                return retString;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[1] { System.Windows.Data.Binding.DoNothing };
        }
    }


    /// <summary>
    /// Expects the attendee count and then the vote count as boxed shorts. Remain is attendees
    /// minus votes, so 120 and 80 give "Voted: 80, Remain: 40". If either value is null, the result
    /// is empty.
    /// </summary>
    public class VoteResultCountToStringConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var attendeeCount = values[0] as short?;
            var voteCount = values[1] as short?;
            int? remainCount;
            string retString;
            if (attendeeCount == null || voteCount == null)
            {
                return "";
            }
            else
            {
                remainCount = attendeeCount - voteCount;
                retString = string.Format("Voted: {0:d}, Remain: {1:d}", voteCount.Value, remainCount);
                return retString;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[1] { System.Windows.Data.Binding.DoNothing };
        }
    }

    /// <summary>
    /// Expects seven values in order: admin flag, take-part flag, take-part rate, pass rate
    /// percent, favour count, attendee count and present count. Any null input or an admin gives an
    /// empty string. A false take-part flag gives a fixed notice, and a zero denominator gives an
    /// empty string, which also prevents division by zero.
    /// </summary>
    public class VoteResultPassToStringConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isAdmin = values[0] as bool?;
            var isTakePartGM = values[1] as bool?;
            var takePartRate = values[2] as byte?;
            var passRate = values[3] as byte?;
            var favourCount = values[4] as short?;
            var attendeeCount = values[5] as short?;
            var presentCount = values[6] as short?;
            float favourRate = 0;
            string retString;

            if (isAdmin == null || isTakePartGM == null || takePartRate == null || passRate == null || favourCount == null || attendeeCount == null || presentCount == null)
            {
                return "";
            }

            if (isAdmin == true)
            {
                return "";
            }

            if (isTakePartGM == false)
            {
                return "Pass % is not available.";
            }

            // takePartRate chooses the denominator: 0 divides by attendees and 1 by those present.
            // Any other value leaves favourRate at 0, so the outcome then depends only on whether
            // passRate is 0.
            if (takePartRate == 0)
            {
                if (attendeeCount == 0)
                {
                    return "";
                }
                // Both operands are cast to float so the ratio is not truncated by integer
                // division. For example, 45 in favour of 120 attendees gives 0.375.
                favourRate = (float)favourCount / (float)attendeeCount;
            }
            else if (takePartRate == 1)
            {
                if (presentCount == 0)
                {
                    return "";
                }
                favourRate = (float)favourCount / (float)presentCount;
            }

            retString = "";

            // The pass rate is a whole percent, so it is divided by 100 to compare it with the
            // ratio. Reaching the threshold exactly counts as passing: 60 in favour of 100 present
            // against a pass rate of 60 gives 0.6 on both sides. {0:P} prints the ratio as a
            // percent with two decimals, using the current culture's format, because no culture is
            // passed to string.Format.
            if (favourRate >= passRate / 100.0f)
            {
                retString = string.Format("Proposal passed (Passing : {0:P}).", favourRate);
            }
            else
            {
                retString = string.Format("Proposal rejected (Passing : {0:P}).", favourRate);
            }

            return retString;
        }

        /// <summary>
        /// Returning DoNothing leaves every source property unchanged.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[1] { System.Windows.Data.Binding.DoNothing };
        }
    }


    #endregion
}
