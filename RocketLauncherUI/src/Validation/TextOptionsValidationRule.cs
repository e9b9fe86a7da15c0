using System;
using System.Linq;
using System.Windows.Controls;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Validation
{
    /// <summary>
    /// Checks a text-option list with TextOptions.parseOptions, and any non-empty string it returns
    /// is shown as the error.
    /// </summary>
    public class TextOptionsValidationRule : ValidationRule
    {
        private bool _globalSystem;
        private TextOptions txtOptions;

        /// <summary>
        /// Flag set to true if we are in the global config 
        /// and 'use_global' is allowed.
        /// </summary>
        public bool globalSystem
        {
            get
            {
                return _globalSystem;
            }
            set
            {
                _globalSystem = value;
            }
        }

        /// <summary>
        /// globalSystem defaults to false here, unlike FileRule, so use_global passes until the
        /// XAML sets it true.
        /// </summary>
        public TextOptionsValidationRule()
        {
            // The same TextOptions instance serves every Validate call on this rule.
            txtOptions = new TextOptions();
        }

        public override ValidationResult Validate(object value,
                   System.Globalization.CultureInfo cultureInfo)
        {
            ///////
            // If it is being used in the global config 
            // 'use_global' is allowed, unless it's the global or it is checked
            // None or ALL
            if (!globalSystem && value != null &&
                            ((String)value).Trim().CompareTo("use_global") == 0)
            {
                return new ValidationResult(true, null);
            }
            // If we are validating the Global Settings, don't allow use_global
            else if (globalSystem && value!=null &&
                             ((String)value).Trim().CompareTo("use_global") == 0)
            {
                return new ValidationResult(false, "use_global cannot be used on global settings");
            }

            ///////
            // Validation of the value is done by using
            // the parseOptions() method of the
            // TextOptions Class
            String error = txtOptions.parseOptions((String)value);

            //If an Error is returned from parseOptions means the validation has failed
            if (error.Length > 0)
            {
                return new ValidationResult(false, error);
            }

            return new ValidationResult(true, null);
        }
    }
}
