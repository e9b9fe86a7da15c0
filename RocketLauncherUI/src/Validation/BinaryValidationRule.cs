/*
 * Validates bound text as a string made only of '0' and '1' characters whose trimmed length fits
 * between minLength and maxLength. Validate passes the "use_global" marker at once unless
 * globalSystem is set. It then checks only when the field is required or has text, and only when
 * allowNull does not excuse a blank value. Length is tested before the characters, so a value that
 * is too long reports a length error even if it also holds other characters.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class BinaryValidationRule : ValidationRule
    {
        #region Private Properties
		private int _minLength;
        private int _maxLength;
        private bool _globalSystem;
        private bool _allowNull;
        private bool _required;
        #endregion

        #region Public Properties
        public int minLength { get { return _minLength; } set { _minLength = value; } }
        public int maxLength { get { return _maxLength; } set { _maxLength = value; } }
        public bool globalSystem { get { return _globalSystem; } set { _globalSystem = value; } }
        public bool allowNull { get { return _allowNull; } set { _allowNull = value; } }
        public bool required { get { return _required; } set { _required = value; } }
        #endregion

        public BinaryValidationRule()
        {
            // Int32.MinValue and Int32.MaxValue serve as "no bound" markers; Validate names a full
            // range in its message only when both limits have been changed from them.
            minLength = Int32.MinValue;
            maxLength = Int32.MaxValue;
            required = false;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // valueLive keeps whitespace, so a value of only spaces still counts as entered for
            // the required test; the trimmed valueStr is what gets measured and scanned.
            string valueLive = value == null ? "" : (string)value;
            string valueStr = value == null ? "" : ((string)value).Trim();
            if ((!globalSystem) && (value != null) && (valueStr.CompareTo("use_global") == 0))
            {
                return new ValidationResult(true, null);
            }

            if (required || !(value == null || valueLive.Length == 0))
            {
                // Example: with allowNull true and a value of "  ", the outer test passes because
                // valueLive has length 2, but here the trimmed text is empty, so the result is
                // valid.
                if ((!allowNull) || !(value == null || valueStr.Length == 0))
                {
                    // values is true only when both limits are set; minLength 8 and maxLength 8
                    // give the "length of 8 characters" message.
                    bool values = minLength > Int32.MinValue && maxLength < Int32.MaxValue;
                    string message = "Value must be a Binary String with a length between " + minLength + " and " + maxLength + " characters";
                    if (values && minLength == maxLength)
                    {
                        message = "Value must be a Binary String with a length of " + minLength + " characters";
                    }

                    if (valueStr.Length < minLength)
                        return new ValidationResult(false, values ? message : "Value must be a Binary String with the minimum length of " + minLength + " characters");
                    if (valueStr.Length > maxLength)
                        return new ValidationResult(false, values ? message : "Value must be a Binary String with the maximum length of " + maxLength + " characters");

                    bool found = false;
                    // The scan stops at the first character that is neither '0' nor '1'; for
                    // example, "0120" stops at '2'.
                    for (int i = 0; i < valueStr.Length; i++)
                    {
                        string s = valueStr.Substring(i, 1);
                        if (s.CompareTo("0") != 0 && s.CompareTo("1") != 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        return new ValidationResult(false, "Invalid Binary String");
                    }
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
