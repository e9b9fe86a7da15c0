/*
 * Validates a '|'-separated list of file extensions. Commas are rejected with a hint to use '|',
 * characters that Windows forbids in file names are rejected, and the number of extensions can be
 * capped. Empty input fails only when ismandatory is set. This rule has no "use_global" handling.
 */
using System.Globalization;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class RomExtensionValidationRule : ValidationRule
    {
        private bool _ismandatory;
        private int _maxnumberofextensions;

        public bool ismandatory
        {
            get { return _ismandatory; }
            set { _ismandatory = value; }
        }

        public int maxnumberofextensions
        {
            get { return _maxnumberofextensions; }
            set { _maxnumberofextensions = value; }
        }

        public RomExtensionValidationRule()
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if ((value == null) || ((string)value).Length == 0)
            {
                if (ismandatory)
                {
                    return new ValidationResult(false, "This field cannot be empty");
                }
            }
            else
            {
                string str = (string)value;

                // Commas are tested first, so "zip,7z" gets the separator hint rather than a
                // character error.
                if (str.Contains(","))
                {
                    return new ValidationResult(false, "File Extensions must be split with the | character");
                }
                // '|' is not in this set because it is the separator.
                if (str.Contains("\\") || str.Contains("/") || str.Contains(":") ||
                    str.Contains("\"") || str.Contains("*") || str.Contains("?") ||
                    str.Contains("<") || str.Contains(">")) 
                {
                    return new ValidationResult(false, "File Extensions contain invalid Windows characters");
                }
                // A cap of 0 or less means unlimited. With a cap of 2, "zip|7z|rar" has 3 parts
                // and fails.
                if(maxnumberofextensions > 0)
                {
                    string[] exts = str.Split(new char[] { '|' });
                    if(exts.Length > maxnumberofextensions)
                    {
                        return new ValidationResult(false, "This field only allows " + maxnumberofextensions + " File Extension(s)");
                    }
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
