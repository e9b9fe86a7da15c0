/*
 * Validates a backslash-separated list of entries, each of which must contain at least one '|'
 * that pairs a name with its custom name. A null or whitespace-only value passes. The "use_global"
 * marker also passes unless globalSystem is set.
 */
using System.Globalization;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class CustomJoystickNamesValidationRule : ValidationRule
    {
        private bool _globalSystem;
        public bool globalSystem
        {
            get { return _globalSystem; }
            set { _globalSystem = value; }
        }

        public CustomJoystickNamesValidationRule()
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if ((!globalSystem) && (value != null) && (((string)value).Trim().CompareTo("use_global") == 0))
            {
                return new ValidationResult(true, null);
            }

            string str = (string)value ?? "";
            string validationErrorMessage = "";
            if (str.Trim().Length > 0)
            {
                // Example: "A|B\C" splits into "A|B" and "C". "C" yields a single piece, so the
                // value fails. A trailing backslash leaves an empty last entry that fails in the
                // same way.
                string[] parts = str.Split(new char[] { '\\' });
                foreach (var val in parts)
                {
                    string[] values = val.Split(new char[] { '|' });
                    // Only a missing '|' fails; extra '|' pieces and empty names on either side
                    // still pass.
                    if (values.Length < 2)
                    {
                        validationErrorMessage = "Invalid format, it must be Oem Name 1|Custom Name for Oem Name 1\\Oem Name 2|Custom Name for Oem Name 2\\...";
                        break;
                    }
                }
            }
            if (validationErrorMessage.Length > 0)
                return new ValidationResult(false, validationErrorMessage);

            return new ValidationResult(true, null);
        }
    }
}
