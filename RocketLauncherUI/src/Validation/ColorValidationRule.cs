/*
 * Checks that a value is a hexadecimal color string of exactly 8 digits, or 6 when
 * hasTransparencyBits is false. The "use_global" marker passes unless globalSystem is set. A null
 * or blank value is skipped only when allowNull is true; otherwise it fails the length test.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;


namespace RocketLauncher.UI.Validation
{
    public class ColorValidationRule : ValidationRule
    {
        private bool _globalSystem;
        private bool _allowNull;
        private bool _hasTransparencyBits;

        public bool globalSystem
        {
            get { return _globalSystem; }
            set { _globalSystem = value; }
        }

        public bool allowNull
        {
            get { return _allowNull; }
            set { _allowNull = value; }
        }

        public bool hasTransparencyBits
        {
            get { return _hasTransparencyBits; }
            set { _hasTransparencyBits = value; }
        }

        /// <summary>
        /// Each character is upper-cased before the lookup, so lowercase a to f are accepted too.
        /// </summary>
        private string[] valid_chars = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "A", "B", "C", "D", "E", "F" };

        public ColorValidationRule()
        {
            // The default expects 8 digits.
            hasTransparencyBits = true;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if ((!globalSystem) && (value != null) && (((string)value).Trim().CompareTo("use_global") == 0))
            {
                return new ValidationResult(true, null);
            }

            if ((!allowNull) || !(value == null || ((string)value).Trim().Length == 0))
            {
                // The length counts untrimmed characters, so surrounding spaces are scanned and
                // rejected as invalid characters.
                int length = value == null ? 0 : ((string)value).Length;
                bool invalidChar = false;
                for (int i = 0; i < length; i++)
                {
                    string s = ((string)value).Substring(i, 1);
                    if (!valid_chars.Contains(s.ToUpper()))
                    {
                        invalidChar = true;
                        break;
                    }
                }

                int validLength = hasTransparencyBits ? 8 : 6;
                // Example: "FF00AA" with hasTransparencyBits true fails because 6 is not 8, and
                // the message asks for 8 digits.
                if ((length != validLength) || invalidChar)
                {
                    return new ValidationResult(false, "Value must be an Hexadecimal value with " + validLength + " digits");
                }
            }
            return new ValidationResult(true, null);
        }

    }
}
