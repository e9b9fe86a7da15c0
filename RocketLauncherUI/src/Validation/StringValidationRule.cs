using System;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    /// <summary>
    /// Checks text length after trimming, using the same use_global and empty-value order as
    /// IntValidationRule.
    /// </summary>
    public class StringValidationRule : ValidationRule
    {
        private int _minLength;
        private int _maxLength;
        private bool _globalSystem;
        private bool _allowNull;
        private bool _required;

        /// <summary>
        /// Minimum Admissible Length for the String
        /// </summary>
        public int minLength
        {
            get
            {
                return _minLength;
            }
            set
            {
                _minLength = value;
            }
        }

        /// <summary>
        /// Maximum Admissible Length for the String
        /// </summary>
        public int maxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }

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
        /// Allow Empty string 
        /// </summary>
        public bool allowNull
        {
            get
            {
                return _allowNull;
            }
            set
            {
                _allowNull = value;
            }
        }

        /// <summary>
        /// Determines if an empty string invalidates the validation.
        /// This is Set in the XAML code
        /// </summary>
        public bool required {
            get {
                return _required;
            } set {
                _required=value;
            }
        }

        /// <summary>
        /// int.MinValue and int.MaxValue mean no bound, and lengthSet is true only when both bounds
        /// were changed.
        /// </summary>
        public StringValidationRule()
        {
            minLength = int.MinValue;
            maxLength = int.MaxValue;
            required = false;
        }

        public override ValidationResult Validate(object value,
                   System.Globalization.CultureInfo cultureInfo)
        {

            string str = value == null ? "" : (String)value;
            string trimmed_str = value == null ? "" : ((String)value).Trim();

            /////
            // If it is being used in the global config 
            // 'use_global' is allowed and we are using it - this validation should pass
            if (!globalSystem && value != null &&
                            trimmed_str.CompareTo("use_global") == 0)
            {
                return new ValidationResult(true, null);
            }
            /////

            //If the string is empty and not required it validates
            if (!required && (value == null || str.Length == 0))
            {
                return new ValidationResult(true, null);
            }

            //If the string is empty and allowNull is true
            if (allowNull && (value == null || trimmed_str.Length == 0))
            {
                return new ValidationResult(true, null);
            }

            bool lengthSet;

            // Lengths are measured on the trimmed text, so " ab " counts as 2. Whitespace-only
            // input with required false gets past the untrimmed empty test above and is measured
            // here as length 0.
            str =trimmed_str;
            lengthSet = minLength > int.MinValue && maxLength < int.MaxValue;
            string error_len = "Value must be a String with a length between "+ minLength +" and "+maxLength+" characters";
            // Example: minLength 4 with maxLength 4 reports "a length of 4 characters". minLength
            // 2 with maxLength 10 reports "between 2 and 10" for failures at either end.
            if (lengthSet && minLength == maxLength)
            {
                error_len = "Value must be a String with a length of "+ minLength+" characters";
            }

            //Check if less than min
            if (str.Length < minLength)
                return new ValidationResult(false, lengthSet ? error_len : "Value must be a String with the minimum length of "+ minLength+" characters");

            //Check if bigger than max
            if (str.Length > maxLength)
                return new ValidationResult(false, lengthSet ? error_len : "Value must be a String with the maximum length of "+ maxLength+" characters");

            //All tests passed, must be valid
            return new ValidationResult(true, null);
        }
    }
}
