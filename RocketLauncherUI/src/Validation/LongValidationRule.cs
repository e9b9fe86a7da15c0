/*
 * Validates a 64-bit integer against optional min and max limits. Before parsing, it passes
 * through the same "use_global", required and allowNull gates as the other rules.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class LongValidationRule : ValidationRule
    {
        #region Private Properties
		private long _min;
        private long _max;
        private bool _globalSystem;
        private bool _allowNull;
        private bool _required;
        #endregion

        #region Public Properties
        public long min { get { return _min; } set { _min = value; } }
        public long max { get { return _max; } set { _max = value; } }
        public bool globalSystem { get { return _globalSystem; } set { _globalSystem = value; } }
        public bool allowNull { get { return _allowNull; } set { _allowNull = value; } }
        public bool required { get { return _required; } set { _required = value; } }
        #endregion

        public LongValidationRule()
        {
            // Int64.MinValue and Int64.MaxValue mean "no limit", so a limit cannot be set to
            // exactly those values.
            min = Int64.MinValue;
            max = Int64.MaxValue;
            required = false;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string valueLive = value == null ? "" : (string)value;
            string valueStr = value == null ? "" : ((string)value).Trim();
            if ((!globalSystem) && (value != null) && (valueStr.CompareTo("use_global") == 0))
            {
                return new ValidationResult(true, null);
            }

            long d = 0;
            if (required || !(value == null || valueLive.Length == 0))
            {
                if ((!allowNull) || !(value == null || valueStr.Length == 0))
                {
                    // Int64.TryParse with default style accepts surrounding whitespace and a
                    // leading sign, but no decimal point or thousands separator, so "1.0" fails.
                    // Values outside the long range also fail.
                    if (!Int64.TryParse((string)value, out d))
                    {
                        return new ValidationResult(false, "Invalid Long number");
                    }
                    // Example: with min 1 and max 10, "0" fails with "between 1 and 10"; with only
                    // min set, the message gives the minimum alone.
                    if ((min != Int64.MinValue && d < min) || (max != Int64.MaxValue && d > max))
                    {
                        string message = "Long Number must be between " + min + " and " + max;
                        if (min == Int64.MinValue) message = "Long Maximum admissible value is " + max;
                        else if (max == Int64.MaxValue) message = "Long Minimum admissible value is " + min;

                        return new ValidationResult(false, message);
                    }
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
