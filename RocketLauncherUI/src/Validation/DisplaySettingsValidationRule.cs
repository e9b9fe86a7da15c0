/*
 * Validates display settings as one or more '&'-separated groups, each of exactly five
 * '|'-separated positive integers in the order monitor, width, height, bitdepth and fps. Input is
 * trimmed first, so whitespace alone counts as empty, which fails only when ismandatory is set.
 * The "use_global" marker passes unless globalSystem is set.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class DisplaySettingsValidationRule : ValidationRule
    {
        private bool _ismandatory;
        private bool _globalSystem;

        public bool ismandatory
        {
            get { return _ismandatory; }
            set { _ismandatory = value; }
        }

        public bool globalSystem
        {
            get { return _globalSystem; }
            set { _globalSystem = value; }
        }

        public DisplaySettingsValidationRule()
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string str = value == null ? "" : ((string)value).Trim();
            if (str.Length == 0)
            {
                if (ismandatory)
                {
                    return new ValidationResult(false, "This field cannot be empty");
                }
            }
            else
            {
                if ((!globalSystem) && (value != null) && (str.CompareTo("use_global") == 0))
                {
                    return new ValidationResult(true, null);
                }

                // Example: "1|1920|1080|32|60&2|1280|1024|32|60" gives two groups of five values
                // and passes; "1|1920|1080|32" fails on the count.
                string[] displays = str.Split(new char[] { '&' });
                int valor;
                foreach (var display in displays)
                {
                    string[] values = display.Split(new char[] { '|' }); ;
                    if(values.Count() != 5)
                    {
                        return new ValidationResult(false, "Display Settings format must be monitor|width|height|bitdepth|fps");
                    }

                    foreach(var val in values)
                    {
                        valor = 0;
                        // Any piece that is not an integer, or is below 1, fails at once; "0" and
                        // "-1" are both rejected.
                        if(!int.TryParse(val, out valor) || valor < 1)
                        {
                            return new ValidationResult(false, "Value " + val + " is not a positive integer");
                        }
                    }
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
