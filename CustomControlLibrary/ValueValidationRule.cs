using System.Globalization;
using System.Windows.Controls;

namespace CustomControlLibrary
{
    /// <summary>
    /// Passes a whole number from MinValue to MaxValue; anything else fails naming the range.
    /// </summary>
    public class ValueValidationRule : ValidationRule
    {
        public int MinValue { get; set; }
        public int MaxValue { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int number;
            if (int.TryParse(value as string, NumberStyles.Integer, cultureInfo, out number) && number >= MinValue && number <= MaxValue)
            {
                return ValidationResult.ValidResult;
            }
            return new ValidationResult(false, string.Format("Range : {0} ~ {1}", MinValue, MaxValue));
        }
    }

    /// <summary>
    /// The attendee quantity: a whole number from 1 to 127.
    /// </summary>
    public class CapacityValidationRule : ValueValidationRule
    {
        public CapacityValidationRule()
        {
            MinValue = 1;
            MaxValue = 127;
        }
    }
}
