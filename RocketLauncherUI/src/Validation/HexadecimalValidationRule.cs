/*
 * Validates a hexadecimal string whose trimmed length lies between minLength and maxLength and
 * which parses as a 64-bit hex number. The "use_global", required and allowNull gates work as in
 * the other rules. Length is checked before parsing.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class HexadecimalValidationRule : ValidationRule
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

        public HexadecimalValidationRule()
        {
            minLength = Int32.MinValue;
            maxLength = Int32.MaxValue;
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

            if (required || !(value == null || valueLive.Length == 0))
            {
                if ((!allowNull) || !(value == null || valueStr.Length == 0))
                {
                    // values is true only when both limits are set, so the combined range message
                    // appears only then, and an exact length is named when the limits are equal.
                    bool values = minLength > Int32.MinValue && maxLength < Int32.MaxValue;
                    string message = "Value must be a Hexadecimal String with a length between " + minLength + " and " + maxLength + " characters";
                    if (values && minLength == maxLength)
                    {
                        message = "Value must be a Hexadecimal String with a length of " + minLength + " characters";
                    }

                    // With the default limits, an empty required value passes both length checks
                    // and then fails parsing as "Invalid Hexadecimal String".
                    if (valueStr.Length < minLength)
                        return new ValidationResult(false, values ? message : "Value must be a Hexadecimal String with the minimum length of " + minLength + " characters");
                    if (valueStr.Length > maxLength)
                        return new ValidationResult(false, values ? message : "Value must be a Hexadecimal String with the maximum length of " + maxLength + " characters");

                    long e;
                    // HexNumber accepts hex digits in either case, without a "0x" prefix or a
                    // sign, so "1A2b" passes and "0x1A" fails. The number must also fit in a long,
                    // so text past 64 bits fails even if the length limits allow it.
                    bool hasParsedSuccessfully = Int64.TryParse(valueStr,NumberStyles.HexNumber,null, out e);
                    if (!hasParsedSuccessfully)
                    {
                        return new ValidationResult(false, "Invalid Hexadecimal String");
                    }
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
